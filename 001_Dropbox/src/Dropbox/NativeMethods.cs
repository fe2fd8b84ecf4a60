using System;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;

namespace Dropbox
{
    internal static class NativeMethods
    {
        [DllImport("wininet.dll", SetLastError = true)]
        private static extern bool InternetGetConnectedState(out int flags, int reserved);

        /// <summary>Whether the machine has an Internet connection (wininet; where it is absent, any network up).</summary>
        public static bool IsConnectedToInternet()
        {
            try
            {
                return InternetGetConnectedState(out _, 0);
            }
            catch (Exception e) when (e is DllNotFoundException || e is EntryPointNotFoundException)
            {
                return NetworkInterface.GetIsNetworkAvailable();
            }
        }
    }
}
