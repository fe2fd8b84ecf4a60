/*
 * Holds the Dropbox client for the signed-in account, built from the saved access token or from a
 * fresh login, and records the login result in preferences. IsAuthenticated only reports whether a
 * client exists.
 */
using Dropbox.Api;
using Dropbox.Windows;
using System;
using System.Windows;
using System.Windows.Interop;
using WPFCommonControls.ExtensionMethods;

namespace Dropbox
{
    public class OAuthHelper
    {
        public DropboxClient Client { get; private set; }
        public bool IsAuthenticated => Client != null;

        public OAuthHelper()
        {
            var preferences = PreferencesManager.Preferences;
            if (!string.IsNullOrEmpty(preferences.AccessToken2))
                Client = new DropboxClient(preferences.AccessToken2);
        }

        /// <summary>
        /// The login dialog runs modally on the UI dispatcher, so by the time Invoke returns,
        /// SaveLoginInfo has run if the user completed it.
        /// </summary>
        public bool Login(IntPtr parentHandle)
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                var loginDialog = new LoginDialog();
                new WindowInteropHelper(loginDialog).Owner = parentHandle;

                if (loginDialog.ShowDialogInBlurryScaledDPIContext() == true)
                    SaveLoginInfo(loginDialog.OAuthResponse);
            });

            return IsAuthenticated;
        }

        private void SaveLoginInfo(OAuth2Response response)
        {
            var preferences = PreferencesManager.Preferences;
            preferences.AccessToken2 = response.AccessToken;
            preferences.UserId = response.Uid;

            Client = new DropboxClient(response.AccessToken);

            // The email lookup goes through RequestManager's retries. If it fails, the token and
            // user id are still written and the email keeps its old value.
            Api.Users.FullAccount userInfo = null;
            var didRequest = RequestManager.DoRequest(() => { userInfo = Client.Users.GetCurrentAccountAsync().Result; });

            if (didRequest)
                preferences.UserEmail = userInfo.Email;

            PreferencesManager.Write();
        }
    }
}
