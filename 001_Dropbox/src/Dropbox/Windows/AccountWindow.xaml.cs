using System.Windows;

namespace Dropbox.Windows
{
    /// <summary>
    /// Shows the signed-in account. Signing out clears the preferences (token included) and closes with true,
    /// which makes the output ask for a sign-in again.
    /// </summary>
    public partial class AccountWindow : Window
    {
        public AccountWindow()
        {
            InitializeComponent();
            UserEmailText.Text = PreferencesManager.Preferences.UserEmail;
        }

        private void OnSignOutClick(object sender, RoutedEventArgs e)
        {
            PreferencesManager.ClearPreferences();
            DialogResult = true;
        }
    }
}
