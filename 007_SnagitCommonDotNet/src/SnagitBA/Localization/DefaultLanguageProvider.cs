/*
 * Picks the culture to use: a passed-in Windows language name, if it maps to a supported culture;
 * otherwise a supported culture sharing the machine's ISO language; otherwise en-US.
 * GetDefaultSupportedLocalCulture drives these steps and calls
 * ResolveFromThreeLetterWindowsLanguageName, swallowing its exceptions so that any failure drops
 * through to the machine check.
 */
using System;
using System.Globalization;
using System.Linq;
using SnagitCommonDotNet.Localization;

namespace SnagitBA.Localization
{
    /// <summary>
    /// This class provides Snagit's language support
    /// </summary>
    public class DefaultLanguageProvider : IDefaultLanguageProvider
    {
        private readonly ISupportedLanguageProvider _supportedLanguageProvider;
        /// <summary>
        /// Fallback returned when there is no provider or retriever, or when no supported culture
        /// matches.
        /// </summary>
        private static readonly CultureInfo _defaultCulture = CultureInfo.GetCultureInfo("en-US");

        /// <summary>
        /// Create a new <see cref="DefaultLanguageProvider"/>
        /// </summary>
        public DefaultLanguageProvider(ISupportedLanguageProvider supportedLanguageProvider)
        {
            _supportedLanguageProvider = supportedLanguageProvider;
        }

        public CultureInfo GetDefaultSupportedLocalCulture(string selectedThreeLetterLanguage, ICultureRetriever cultureRetriever)
        {
            if (_supportedLanguageProvider == null)
            {
                return _defaultCulture;
            }

            var supportedLanguages = _supportedLanguageProvider.GetSupportedLanguages();

            try
            {
                // A null or empty name makes the resolver throw, and the catch below turns that
                // into the machine-language fallback; "deu" becomes "DEU" and matches a supported
                // culture whose Windows three-letter name is DEU.
                var selectedCulture = ResolveFromThreeLetterWindowsLanguageName(selectedThreeLetterLanguage);
                if ((selectedCulture != null) && (supportedLanguages.Any(x => x.Name == selectedCulture.Name)))
                {
                    return supportedLanguages.First( x => x.Equals(selectedCulture));
                }
            }
            catch
            {
                //Ignore anything that goes wrong trying to get something specified in the registry on the same OS and go with the machine language.
            }

            if (cultureRetriever == null)
            {
                return _defaultCulture;
            }

            var localMachineCultureInfo = cultureRetriever.GetLocalMachineCultureInfo();
            // Matches on the ISO three-letter name, so a machine culture of de-AT ("deu") selects
            // whichever supported German culture comes first in the list.
            return supportedLanguages.FirstOrDefault(sl => sl.ThreeLetterISOLanguageName.Equals(localMachineCultureInfo.ThreeLetterISOLanguageName)) ?? _defaultCulture;
        }

        public CultureInfo ResolveFromThreeLetterWindowsLanguageName(string threeLetterWindowsLanguageName)
        {
            if (string.IsNullOrEmpty(threeLetterWindowsLanguageName))
            {
                throw new ArgumentException($"{nameof(threeLetterWindowsLanguageName)} should not be null or empty");
            }

            // Uppercased because the Equals below is case-sensitive, so "deu" and "DEU" resolve
            // alike; null is returned when nothing matches.
            threeLetterWindowsLanguageName = threeLetterWindowsLanguageName.ToUpper();

            return _supportedLanguageProvider
                .GetSupportedLanguages()
                .FirstOrDefault(sl => sl.ThreeLetterWindowsLanguageName.Equals(threeLetterWindowsLanguageName));
        }
    }
}
