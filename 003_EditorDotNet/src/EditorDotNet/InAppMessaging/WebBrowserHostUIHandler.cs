/*
 * Subscribes to a WPF WebBrowser's Navigating and LoadCompleted events in its constructor, then
 * applies its three flags when those events fire. The flags are read again on every event, so they
 * can be set after construction. After each completed load, it silences script errors through the
 * ActiveX control and blocks the page's context menu by script. Once a first page has loaded, it
 * cancels http and https navigations and hands them to Process.Start.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Navigation;

namespace EditorDotNet.InAppMessaging
{
    /// <summary>
    /// How the in-app message browser behaves: no context menu, no script error dialogs, links opened in the
    /// user's default browser instead of inside the message.
    /// </summary>
    public sealed class WebBrowserHostUIHandler
    {
        private readonly WebBrowser _browser;
        /// <summary>
        /// Stays false until the first LoadCompleted, so the initial navigation to the message page
        /// itself is never diverted.
        /// </summary>
        private bool _firstPageLoaded;

        public WebBrowserHostUIHandler(WebBrowser browser)
        {
            _browser = browser;
            _browser.Navigating += OnNavigating;
            _browser.LoadCompleted += OnLoadCompleted;
        }

        public bool IsWebBrowserContextMenuEnabled { get; set; } = true;

        public bool ScriptErrorsSuppressed { get; set; }

        public bool OpenLinksInDefaultBrowser { get; set; }

        private void OnLoadCompleted(object sender, NavigationEventArgs e)
        {
            _firstPageLoaded = true;
            if (ScriptErrorsSuppressed)
            {
                SuppressScriptErrors();
            }

            if (!IsWebBrowserContextMenuEnabled)
            {
                _browser.InvokeScript("eval", "document.oncontextmenu = function() { return false; };");
            }
        }

        private void OnNavigating(object sender, NavigatingCancelEventArgs e)
        {
            if (!OpenLinksInDefaultBrowser || !_firstPageLoaded || e.Uri == null)
            {
                return;
            }

            // Other schemes, such as file or about, are not cancelled and still navigate inside
            // the browser.
            if (e.Uri.Scheme == Uri.UriSchemeHttp || e.Uri.Scheme == Uri.UriSchemeHttps)
            {
                e.Cancel = true;
                Process.Start(e.Uri.AbsoluteUri);
            }
        }

        /// <summary>Sets the ActiveX browser's Silent property (no script error dialogs).</summary>
        private void SuppressScriptErrors()
        {
            // When the private field is not found, the null-conditional calls make the whole
            // method a no-op.
            var activeX = typeof(WebBrowser).GetField("_axIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(_browser);
            activeX?.GetType().InvokeMember("Silent", BindingFlags.SetProperty, null, activeX, new object[] { true });
        }
    }
}
