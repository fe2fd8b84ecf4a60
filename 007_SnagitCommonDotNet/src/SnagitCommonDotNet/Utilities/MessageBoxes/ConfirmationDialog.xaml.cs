/*
 * Two-button confirmation dialog whose title, body, button labels and cancel state are WPF
 * dependency properties on the dialog itself. Callers construct it with the texts, then call
 * ShowDialogWithCancel, which shows it against a native parent window handle and returns both the
 * dialog result and the Canceled flag.
 */
using System;
using System.Windows;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    // Interaction logic for ConfirmationDialog.xaml
    internal partial class ConfirmationDialog
    {
        public static readonly DependencyProperty TitleTextProperty = DependencyProperty.Register(nameof(TitleText), typeof(string), typeof(ConfirmationDialog), new PropertyMetadata(string.Empty));
        public static readonly DependencyProperty BodyTextProperty = DependencyProperty.Register(nameof(BodyText), typeof(string), typeof(ConfirmationDialog), new PropertyMetadata(string.Empty));
        /// <summary>
        /// Default labels come from the DeleteFileDialogYes and DeleteFileDialogNo resource
        /// strings; the metadata is built once when the type initializes, so every instance shares
        /// the label resolved at that moment unless a constructor overrides it.
        /// </summary>
        public static readonly DependencyProperty LeftButtonTextProperty = DependencyProperty.Register(nameof(LeftButtonText), typeof(string), typeof(ConfirmationDialog), new PropertyMetadata(SnagitCommonDotNetRes.Resources.DeleteFileDialogYes));
        public static readonly DependencyProperty RightButtonTextProperty = DependencyProperty.Register(nameof(RightButtonText), typeof(string), typeof(ConfirmationDialog), new PropertyMetadata(SnagitCommonDotNetRes.Resources.DeleteFileDialogNo));
        /// <summary>
        /// False unless something sets it while the dialog is open; ShowDialogWithCancel copies it
        /// out after the dialog closes.
        /// </summary>
        public static readonly DependencyProperty CanceledProperty = DependencyProperty.Register(nameof(Canceled), typeof(bool), typeof(ConfirmationDialog), new PropertyMetadata(false));
        public string TitleText
        {
            get { return (string)GetValue(TitleTextProperty); }
            set { SetValue(TitleTextProperty, value); }
        }

        public string BodyText
        {
            get { return (string)GetValue(BodyTextProperty); }
            set { SetValue(BodyTextProperty, value); }
        }

        public string LeftButtonText
        {
            get { return (string)GetValue(LeftButtonTextProperty); }
            set { SetValue(LeftButtonTextProperty, value); }
        }

        public string RightButtonText
        {
            get { return (string)GetValue(RightButtonTextProperty); }
            set { SetValue(RightButtonTextProperty, value); }
        }
        
        public bool Canceled
        {
            get { return (bool) GetValue(CanceledProperty); }
            set { SetValue(CanceledProperty, value); }
        }

        /// <summary>
        /// Leaves both button labels at their resource defaults.
        /// </summary>
        public ConfirmationDialog(string titleText, string bodyText)
        {
            InitializeComponent();

            TitleText = titleText;
            BodyText = bodyText;
        }

        public ConfirmationDialog(string titleText, string bodyText, string leftButtonText, string rightButtonText)
        {
            InitializeComponent();

            TitleText = titleText;
            BodyText = bodyText;
            LeftButtonText = leftButtonText;
            RightButtonText = rightButtonText;
        }

        public bool? ShowDialogWithCancel(IntPtr parentHandle, out bool canceled)
        {
            // Canceled is read only after ShowDialog returns, so it reports the state the dialog
            // closed with; a null result is passed through unchanged.
            var result = this.ShowDialog(parentHandle);
            canceled = Canceled;
            return result;
        }
    }
}
