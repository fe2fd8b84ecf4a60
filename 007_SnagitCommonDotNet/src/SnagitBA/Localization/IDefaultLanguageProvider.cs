/*
 * Contract for choosing a supported culture, from a selected three-letter language with a culture
 * retriever, or from a Windows three-letter name.
 */
using System.Globalization;
using SnagitCommonDotNet.Localization;

namespace SnagitBA.Localization
{
  public interface IDefaultLanguageProvider
  {
    CultureInfo GetDefaultSupportedLocalCulture(string selectedThreeLetterLanguage, ICultureRetriever cultureRetriever);
    CultureInfo ResolveFromThreeLetterWindowsLanguageName(string threeLetterWindowsLanguageName);
  }
}
