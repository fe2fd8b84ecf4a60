using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>The user's locale as Windows reports it (kernel32), which can differ from the UI culture of the process.</summary>
    public static class LocaleInfoFromKernel32
    {
        private const int LocaleNameMaxLength = 85;

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetUserDefaultLocaleName(StringBuilder localeName, int localeNameLength);

        /// <summary>The user's default locale name (e.g. "en-US"); the current culture's name where kernel32 is absent.</summary>
        public static string LocaleNameUserDefault()
        {
            try
            {
                var name = new StringBuilder(LocaleNameMaxLength);
                if (GetUserDefaultLocaleName(name, LocaleNameMaxLength) > 0)
                {
                    return name.ToString();
                }
            }
            catch (DllNotFoundException)
            {
            }
            catch (EntryPointNotFoundException)
            {
            }

            return CultureInfo.CurrentCulture.Name;
        }
    }
}
