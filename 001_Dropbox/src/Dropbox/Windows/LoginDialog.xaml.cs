using System.Windows;
using Dropbox.Api;

namespace Dropbox.Windows
{
    /// <summary>
    /// Signs in to Dropbox with an access token the user pastes (the Dropbox stand-in has no OAuth server).
    /// The token is checked by reading the account it belongs to.
    /// </summary>
    public partial class LoginDialog : Window
    {
        public LoginDialog()
        {
            InitializeComponent();
        }

        public OAuth2Response OAuthResponse { get; private set; }

        private void OnSignInClick(object sender, RoutedEventArgs e)
        {
            var token = TokenBox.Text.Trim();
            if (token.Length == 0)
                return;

            var client = new DropboxClient(token);
            Api.Users.FullAccount account = null;
            if (RequestManager.DoRequest(() => account = client.Users.GetCurrentAccountAsync().Result))
            {
                OAuthResponse = new OAuth2Response(token, account.AccountId);
                DialogResult = true;
                return;
            }

            ErrorText.Text = Properties.Resources.ErrorDropboxCommunicatingBody;
            ErrorText.Visibility = Visibility.Visible;
        }
    }
}
