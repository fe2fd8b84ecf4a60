// Stand-in for the maker's TechSmith.WPF library (not available): an error box with a title, a header, a body and
// up to two buttons besides Cancel. ShowHandler lets a host (or a test, answering for the user) show it instead;
// the built-in window is only touched when no handler is set, so callers do not need WPF until a box is shown.
using System;
using System.Windows;
using System.Windows.Controls;

namespace TechSmith.WPF
{
    public enum ReturnType
    {
        None,
        Cancelled,
        ClickedButton1,
        ClickedButton2
    }

    public static class ErrorMessageBox
    {
        /// <summary>Shows the box instead of the built-in window: (title, header, body, button1, button2) → choice.</summary>
        public static Func<string, string, string, string, string, ReturnType> ShowHandler { get; set; }

        /// <summary>Shows the box; without buttons it only has OK (→ None), else button1, button2 and Cancel.</summary>
        public static ReturnType ShowMessageBox(string title, string header, string body, string button1Text = null,
            string button2Text = null) =>
            ShowHandler != null
                ? ShowHandler(title, header, body, button1Text, button2Text)
                : ErrorMessageBoxWindow.Show(title, header, body, button1Text, button2Text);
    }

    internal static class ErrorMessageBoxWindow
    {
        public static ReturnType Show(string title, string header, string body, string button1Text, string button2Text)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher != null && !dispatcher.CheckAccess())
                return dispatcher.Invoke(() => Show(title, header, body, button1Text, button2Text));

            var result = ReturnType.Cancelled;
            var window = new Window
            {
                Title = title,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                Topmost = true
            };
            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };

            void AddButton(string text, ReturnType choice, bool isDefault, bool isCancel)
            {
                var button = new Button { Content = text, MinWidth = 80, Margin = new Thickness(6, 0, 0, 0), IsDefault = isDefault, IsCancel = isCancel };
                button.Click += (s, e) =>
                {
                    result = choice;
                    window.Close();
                };
                buttons.Children.Add(button);
            }

            if (string.IsNullOrEmpty(button1Text) && string.IsNullOrEmpty(button2Text))
                AddButton("OK", ReturnType.None, true, true);
            else
            {
                if (!string.IsNullOrEmpty(button1Text))
                    AddButton(button1Text, ReturnType.ClickedButton1, true, false);
                if (!string.IsNullOrEmpty(button2Text))
                    AddButton(button2Text, ReturnType.ClickedButton2, false, false);
                AddButton("Cancel", ReturnType.Cancelled, false, true);
            }

            var content = new StackPanel { Margin = new Thickness(16), MaxWidth = 420 };
            content.Children.Add(new TextBlock { Text = header, FontWeight = FontWeights.Bold, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 8) });
            content.Children.Add(new TextBlock { Text = body, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(0, 0, 0, 16) });
            content.Children.Add(buttons);
            window.Content = content;
            window.ShowDialog();
            return result;
        }
    }
}
