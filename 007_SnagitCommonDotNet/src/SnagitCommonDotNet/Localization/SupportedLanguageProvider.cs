/*
 * Turns a fixed list of three culture names into CultureInfo objects, which callers receive in
 * list order: English, German, then French.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace SnagitCommonDotNet.Localization
{
    public class SupportedLanguageProvider : ISupportedLanguageProvider
    {
        private static readonly string[] _supportedLanguageCodes = new[]
        {
            "en-US",
            "de-DE",
            "fr-FR",
        };

        public IEnumerable<CultureInfo> GetSupportedLanguages()
        {
            // Select is lazy, so GetCultureInfo runs again on each enumeration; it hands back
            // cached, read-only culture instances.
            return _supportedLanguageCodes.Select(languageCode => CultureInfo.GetCultureInfo(languageCode));
        }
    }
}
