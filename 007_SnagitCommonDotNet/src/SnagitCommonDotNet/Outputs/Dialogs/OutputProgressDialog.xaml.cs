/*
 * Progress window for an output's sharing operation, showing a title and body built from the
 * output name, a determinate or spinning bar, and a cancel button only when cancelling is allowed.
 * The cancel and close buttons both go through Cancel, which calls the supplied action only if
 * canCancel was true. Cancel leaves the window open; close also closes it.
 */
using System;
using System.Windows;
using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.Outputs.Dialogs
{
    public partial class OutputProgressDialog : Window
    {
        private readonly Action _cancelAction;
        private readonly bool _canCancel;

        public SharingStateViewModel SharingState { get; }

        public OutputProgressDialog(string outputName, bool isDeterminate, bool canCancel, SharingStateViewModel sharingState, Action cancelAction)
        {
            SharingState = sharingState;

            InitializeComponent();

            _canCancel = canCancel;

            WindowTitle.Text = string.Format(SnagitCommonDotNetRes.Resources.OutputProgressBarTitle, outputName);
            ProgressBarBody.Text = string.Format(SnagitCommonDotNetRes.Resources.OutputProgressBarBody, outputName);

            _cancelAction = cancelAction;

            CancelButton.Visibility = canCancel ? Visibility.Visible : Visibility.Collapsed;

            // A determinate request turns the spinning mode off, so the bar shows actual progress
            // instead.
            ProgressBarControl.IsIndeterminate = !isDeterminate;
        }

        void OnCancelButtonClicked(object sender, RoutedEventArgs e)
        {
            Cancel();
        }

        void OnCloseButtonClicked(object sender, RoutedEventArgs e)
        {
            Cancel();
            Close();
        }

        private void Cancel()
        {
            if (_canCancel)
            {
                _cancelAction.Invoke();
            }
        }
    }
}
