/*
 * Supplies two cultures: the local machine's and the application's current UI culture.
 */
using System.Globalization;

namespace SnagitCommonDotNet.Localization
{
    public interface ICultureRetriever
    {
        CultureInfo GetLocalMachineCultureInfo();
        CultureInfo GetCurrentAppUICulture();
    }
}
