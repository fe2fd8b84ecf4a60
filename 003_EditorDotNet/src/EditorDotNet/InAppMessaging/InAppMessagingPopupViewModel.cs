/*
 * Holds the popup's visibility, the page address it loads, its pixel size, and its close and
 * notification-settings commands, each raised through SetProperty when set. WebView2Installed is
 * computed from the registry every time it is read and is not cached.
 */
using System;
using System.Windows.Input;
using Microsoft.Win32;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.InAppMessaging
{
    /// <summary>The in-app message popup: the page it shows, its size and its commands.</summary>
    public sealed class InAppMessagingPopupViewModel : ViewModelBase
    {
        private bool _isVisible;
        private Uri _popupUrl;
        private int _popupWidth;
        private int _popupHeight;
        private ICommand _closeMessageCommand;
        private ICommand _openNotificationSettingsCommand;

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }

        public Uri PopupUrl
        {
            get => _popupUrl;
            set => SetProperty(ref _popupUrl, value);
        }

        public int PopupWidth
        {
            get => _popupWidth;
            set => SetProperty(ref _popupWidth, value);
        }

        public int PopupHeight
        {
            get => _popupHeight;
            set => SetProperty(ref _popupHeight, value);
        }

        public ICommand CloseMessageCommand
        {
            get => _closeMessageCommand;
            set => SetProperty(ref _closeMessageCommand, value);
        }

        public ICommand OpenNotificationSettingsCommand
        {
            get => _openNotificationSettingsCommand;
            set => SetProperty(ref _openNotificationSettingsCommand, value);
        }

        /// <summary>The WebView2 runtime is installed (its client key is in the registry).</summary>
        public bool WebView2Installed
        {
            get
            {
                const string clientKey = @"SOFTWARE\WOW6432Node\Microsoft\EdgeUpdate\Clients\{F3017226-FE2A-4295-8BDF-00C3A9A7E4C5}";
                try
                {
                    // Tries the machine-wide key under WOW6432Node first. Only when that key is
                    // absent does it try the per-user key at the same path with that segment
                    // removed. The opened key is disposed once its value is read.
                    using (var key = Registry.LocalMachine.OpenSubKey(clientKey) ?? Registry.CurrentUser.OpenSubKey(clientKey.Replace(@"WOW6432Node\", string.Empty)))
                    {
                        return key?.GetValue("pv") is string version && version != "0.0.0.0";
                    }
                }
                catch (Exception e) when (e is System.Security.SecurityException || e is UnauthorizedAccessException)
                {
                    return false;
                }
            }
        }
    }
}
