/*
 * Supplies the cultures that the application offers as languages.
 */
using System.Collections.Generic;
using System.Globalization;

namespace SnagitCommonDotNet.Localization
{
    public interface ISupportedLanguageProvider
    {
        IEnumerable<CultureInfo> GetSupportedLanguages();
    }
}
