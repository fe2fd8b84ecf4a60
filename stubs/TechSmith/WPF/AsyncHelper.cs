// Stand-in for the maker's TechSmith.WPF library (not available): background work that keeps the app's culture.
using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;

namespace TechSmith.WPF
{
    public static class AsyncHelper
    {
        /// <summary>Makes threads started from now on use the calling thread's culture (the app's language).</summary>
        public static void SetThreadCultureInfo()
        {
            CultureInfo.DefaultThreadCurrentCulture = Thread.CurrentThread.CurrentCulture;
            CultureInfo.DefaultThreadCurrentUICulture = Thread.CurrentThread.CurrentUICulture;
        }

        /// <summary>Runs the action in the background, in the caller's culture.</summary>
        public static Task Invoke(Action action)
        {
            var culture = Thread.CurrentThread.CurrentCulture;
            var uiCulture = Thread.CurrentThread.CurrentUICulture;
            return Task.Run(() =>
            {
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = uiCulture;
                action();
            });
        }
    }
}
