/*
 * Code-behind for a dialog that can be dragged, dismissed, or used to start a sign-in. The sign-in
 * button only raises SignedInClicked; a subscriber does the sign-in and then calls
 * SignedInSuccessful. That call closes the dialog with DialogResult true, while the close button
 * closes it with false.
 */
using System;
using System.Windows;
using System.Windows.Input;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet
{
    public partial class ScreencastInfoDialog
    {
        public event EventHandler SignedInClicked;

        public ScreencastInfoDialog()
        {
            InitializeComponent();
        }

        private void OnCloseButtonClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            Close();
        }

        private void DragWindow(object sender, MouseButtonEventArgs e)
        {
            // WPF's DragMove throws unless the left mouse button is down, so this handler relies
            // on being wired to a left-button press.
            DragMove();
        }

        private void OnSigninButtonClick(object sender, RoutedEventArgs e)
        {
            SignedInClicked?.Invoke(sender, e);
        }

        public void SignedInSuccessful()
        {
            // The window work is passed to CallOnUIThread because WPF window members must run on
            // the thread that owns the window.
            UtilityMethods.CallOnUIThread(delegate()
            {
                Activate();
                DialogResult = true;
                Close();
            }, false);
        }
    }
}
