using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EditorDotNet.Behaviors
{
    /// <summary>
    /// Causes text entry to restore the previous value and focus a secondary UI element when
    /// the escape key is pressed while the editable text has focus.
    /// Intended to be used to aid in closing edit menues.
    /// </summary>
    internal sealed class RestorePreviousOnEscapeTextBoxBehavior : Behavior<TextBox>
    {
        public static readonly DependencyProperty TargetControlProperty =
            DependencyProperty.Register("TargetControl", typeof(FrameworkElement), typeof(RestorePreviousOnEscapeTextBoxBehavior));
        public FrameworkElement TargetControl                
        {
            get => (FrameworkElement)GetValue(TargetControlProperty);
            set => SetValue(TargetControlProperty, value);
        }
        /// <summary>
        /// Gets or sets the last used text value from when the text was previously modified.
        /// Undoing a modification should restore to the last value from when the 
        /// '<see cref="AssociatedObject"/>' was last changed.
        /// </summary>
        private string LastUsedText { get; set; }

        protected override void OnAttached()
        {
            AssociatedObject.GotFocus += AssociatedObject_GotFocus;
            AssociatedObject.GotKeyboardFocus += AssociatedObject_GotKeyboardFocus;
            AssociatedObject.KeyDown += AssociatedObject_KeyDown;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.GotFocus -= AssociatedObject_GotFocus;
            AssociatedObject.GotKeyboardFocus -= AssociatedObject_GotKeyboardFocus;
            AssociatedObject.KeyDown -= AssociatedObject_KeyDown;
        }

        private void AssociatedObject_GotFocus(object sender, RoutedEventArgs e)
        {
            SavePreviousText();
        }

        private void AssociatedObject_GotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            SavePreviousText();
        }

        private void SavePreviousText()
        {
            LastUsedText = AssociatedObject?.Text;
        }

        private void AssociatedObject_KeyDown(object sender, KeyEventArgs e)
        {
            if (e?.Key == Key.Escape && TargetControl is not null)
            {
                e.Handled = true;

                //restore last used text when old text is present and associated object is well defined
                if (!string.IsNullOrEmpty(LastUsedText) && AssociatedObject != null)
                {
                    AssociatedObject.Text = LastUsedText;
                }

                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(TargetControl), TargetControl);
            }
        }
    }
}
