/*
 * Reports two cultures through ICultureRetriever: the one the operating system was installed with,
 * and the calling thread's current UI culture.
 */
using System.Globalization;


namespace SnagitCommonDotNet.Localization
{
    public class CultureRetiever : ICultureRetriever
    {
        public CultureInfo GetLocalMachineCultureInfo()
        {
            return CultureInfo.InstalledUICulture;
        }

        public CultureInfo GetCurrentAppUICulture()
        {
            return CultureInfo.CurrentUICulture;
        }

    }
}
