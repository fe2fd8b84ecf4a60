/*
 * Static two-way lookup between culture names and localized display names, built once in the
 * static constructor from every culture .NET reports. It also caches the user default locale name
 * and a CultureInfo for it, which is used for case-insensitive code comparison. Lookups return an
 * empty string when nothing matches. The display name list is sorted.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using SnagitCommonDotNet.Utilities;

namespace EditorDotNet.TranslationTargetLanguageDialog
{
    internal static class LanguageHelper
    {
        /// <summary>
        /// Maps display name to culture name, with the case stored.
        /// </summary>
        private static Dictionary<string, string> _displayNameDictionary;
        /// <summary>
        /// Maps lowercased culture name to display name.
        /// </summary>
        private static Dictionary<string, string> _languageCodeDictionary;
        private static Collection<string> _displayNamesList = null;

        private static readonly string _userDefaultLanguageCode;
        private static readonly CultureInfo _systemCultureInfo;

        /// <summary>
        /// Get the user's default locale name.
        /// </summary>
        public static string GetUserDefaultLanguageCode()
        {
            return _userDefaultLanguageCode;
        }

        static LanguageHelper()
        {
            // The lookup tables are built before the user locale is read.
            InitializeLanguageNamesList();

            _userDefaultLanguageCode = LocaleInfoFromKernel32.LocaleNameUserDefault();
            _systemCultureInfo = new CultureInfo(_userDefaultLanguageCode);
        }

        /// <summary>
        /// List of all known localized language names available to the OS
        /// </summary>
        public static ReadOnlyCollection<string> LanguageNameList => new ReadOnlyCollection<string>(_displayNamesList);

        public static string GetDisplayNameFromLanguageCode(string langCode)
        {
            if (string.IsNullOrWhiteSpace(langCode))
            {
                return string.Empty;
            }

            try
            {
                // The code is lowercased to match the stored keys, so "EN-us" finds the entry
                // built for "en-US".
                return _languageCodeDictionary.ContainsKey(langCode.ToLower()) ? _languageCodeDictionary[langCode.ToLower()] : string.Empty;
            }
            catch (KeyNotFoundException)
            {
                return string.Empty;
            }
        }

        public static string GetLanguageCodeFromDisplayName(string displayName)
        {
            try
            {
                // This is an exact, case-sensitive match on the display name.
                return _displayNameDictionary.ContainsKey(displayName) ? _displayNameDictionary[displayName] : string.Empty;
            }
            catch (KeyNotFoundException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// originalCode is replaced only when the code looked up from displayName differs ignoring
        /// case. If the name maps to "en-US" and originalCode is "en-us", the code stays "en-us".
        /// An unknown name maps to an empty string, which then replaces the code.
        /// </summary>
        public static void UpdateLanguageCodeFromDisplayNameIfDifferent(ref string originalCode, string displayName)
        {
            var lcid = GetLanguageCodeFromDisplayName(displayName);

            if (string.Compare(lcid, originalCode, _systemCultureInfo, CompareOptions.IgnoreCase) != 0)
            {
                originalCode = lcid;
            }
        }

        private static void InitializeLanguageNamesList()
        {
            // Guards against rebuilding once the list has entries.
            if (_displayNamesList != null && _displayNamesList.Count > 0)
            {
                return;
            }
            var cultures = CultureInfo.GetCultures(CultureTypes.AllCultures);
            _displayNameDictionary = new Dictionary<string, string>();
            _languageCodeDictionary = new Dictionary<string, string>();
            _displayNamesList = new ObservableCollection<string>();
            foreach (var cul in cultures)
            {
                // Cultures with a blank name, such as the invariant culture, are skipped.
                if (!string.IsNullOrWhiteSpace(cul.Name))
                {
                    try
                    {
                        var ciLang = new CultureInfo(cul.Name);
                        _languageCodeDictionary.Add(cul.Name.ToLower(), ciLang.DisplayName);
                        _displayNameDictionary.Add(ciLang.DisplayName, cul.Name);
                        _displayNamesList.Add(ciLang.DisplayName);
                    }
                    catch (CultureNotFoundException)
                    {
                        // If a culture cannot be recreated by name, the name itself serves as its
                        // display name.
                        _languageCodeDictionary.Add(cul.Name.ToLower(), cul.Name);
                        _displayNameDictionary.Add(cul.Name, cul.Name);
                        _displayNamesList.Add(cul.Name);
                    }
                    catch (ArgumentException)
                    {
                        // ignore any invalid ones
                    }
                }
            }
            // Replaces the list with a sorted copy using the default string ordering.
            _displayNamesList = new ObservableCollection<string>(_displayNamesList.OrderBy(i => i));
        }
    }
}
