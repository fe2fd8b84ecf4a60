using System.Windows;
using System.Windows.Controls;

using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNetRes;

using static TechSmith.DependencyInjection.Dependency;

namespace EditorDotNet.Utils
{
    /// <summary>
    /// A dialog that the user can use to confirm they want to delete a file.
    /// </summary>
    public partial class ConfirmationDialog : Window
    {
        /// <summary>
        /// dependency property for title text for the dialog.
        /// </summary>
        public static readonly DependencyProperty TitleTextProperty =
            DependencyProperty.Register(nameof(TitleText),
            typeof(string),
            typeof(ConfirmationDialog),
            new PropertyMetadata(string.Empty));

        /// <summary>
        /// Dependency property for body text for the dialog.
        /// </summary>
        public static readonly DependencyProperty BodyTextProperty =
            DependencyProperty.Register(nameof(BodyText),
            typeof(string),
            typeof(ConfirmationDialog),
            new PropertyMetadata(string.Empty));

        /// <summary>
        /// Dependency property for the confirm button text for the dialog.
        /// </summary>
        public static readonly DependencyProperty LeftButtonTextProperty =
            DependencyProperty.Register(nameof(LeftButtonText),
            typeof(string),
            typeof(ConfirmationDialog),
            new PropertyMetadata(SnagitCommonDotNetRes.Resources.DeleteFileDialogYes));

        /// <summary>
        /// Dependency property for the cancel button text for the dialog.
        /// </summary>
        public static readonly DependencyProperty RightButtonTextProperty =
            DependencyProperty.Register(nameof(RightButtonText),
            typeof(string),
            typeof(ConfirmationDialog),
            new PropertyMetadata(SnagitCommonDotNetRes.Resources.DeleteFileDialogNo));

        /// <summary>
        /// Dependency property for whether the operation was canceled.
        /// </summary>
        public static readonly DependencyProperty CanceledProperty =
            DependencyProperty.Register(nameof(Canceled),
            typeof(bool),
            typeof(ConfirmationDialog),
            new PropertyMetadata(false));

        /// <summary>
        /// Title text for the dialog.
        /// </summary>
        public string TitleText
        {
            get { return (string)GetValue(TitleTextProperty); }
            set { SetValue(TitleTextProperty, value); }
        }

        /// <summary>
        /// Body text for the dialog.
        /// </summary>
        public string BodyText
        {
            get { return (string)GetValue(BodyTextProperty); }
            set { SetValue(BodyTextProperty, value); }
        }

        /// <summary>
        /// The text to use for the left (confirm) button.
        /// </summary>
        public string LeftButtonText
        {
            get { return (string)GetValue(LeftButtonTextProperty); }
            set { SetValue(LeftButtonTextProperty, value); }
        }

        /// <summary>
        /// The text to use for the right (cancel) button.
        /// </summary>
        public string RightButtonText
        {
            get { return (string)GetValue(RightButtonTextProperty); }
            set { SetValue(RightButtonTextProperty, value); }
        }

        /// <summary>
        /// If <c>true</c>, then the operation should be canceled.
        /// </summary>
        public bool Canceled
        {
            // This stays false unless something sets it. ShowDialogWithCancel reads it only after
            // the window has closed.
            get { return (bool)GetValue(CanceledProperty); }
            set { SetValue(CanceledProperty, value); }
        }

        /// <summary>
        /// Constructor for ConfirmationDialog class.
        /// </summary>
        /// <param name="titleText">The text to use for the title.</param>
        /// <param name="bodyText">The text to use for the body.</param>
        public ConfirmationDialog(string titleText, string bodyText)
        {
            // The properties are set after InitializeComponent, so the arguments override any
            // value the markup gives them.
            InitializeComponent();
            TitleText = titleText;
            BodyText = bodyText;
        }

        /// <summary>
        /// Constructor for ConfirmationDialog class.
        /// </summary>
        /// <param name="titleText">The text to use for the title.</param>
        /// <param name="bodyText">The text to use for the body.</param>
        /// <param name="leftButtonText">The text to use for the left button.</param>
        /// <param name="rightButtonText">The text to use for the right button.</param>
        public ConfirmationDialog(string titleText, string bodyText, string leftButtonText, string rightButtonText)
        {
            // With the other constructor the buttons keep their defaults. Those defaults are read
            // from the resources once, when the type first loads, so a later resource or culture
            // change does not reach them.
            InitializeComponent();
            TitleText = titleText;
            BodyText = bodyText;
            LeftButtonText = leftButtonText;
            RightButtonText = rightButtonText;
        }

        /// <summary>
        /// Represents the options a user can make in the dialog.
        /// </summary>
        public enum Result
        {
            /// <summary>
            /// The confirmation button was clicked.
            /// </summary>
            Yes,

            /// <summary>
            /// The cancel button was clicked.
            /// </summary>
            No,

            /// <summary>
            /// The operation was canceled.
            /// </summary>
            Cancel
        }

        /// <summary>
        /// Shows the dialog with the option to cancel the operation.
        /// </summary>
        /// <returns>A representation of the user selection.</returns>
        public Result ShowDialogWithCancel()
        {
            // The owner is the host's editor window, taken from the state manager when the dialog
            // is shown.
            var show = this.ShowDialog(DependencyContainer.Resolve<EditorStateManager>().ParentHandle);
            // Canceled wins over the close result: once it is set, the answer is Cancel whatever
            // DialogResult the window closed with.
            if (Canceled) return Result.Cancel;
            // A null or false result, such as a close without the confirm button, counts as No.
            return show == true ? Result.Yes : Result.No;
        }
    }
}
