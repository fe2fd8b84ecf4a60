using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// A message box with any buttons: each button has an id, and ShowDialog returns the id of the one clicked
    /// (closing the box counts as the cancel button). Optional question line, icon and "don't show again" check.
    /// The host shows it through the interop module.
    /// </summary>
    public class VersatileCustomMessageBox : Window
    {
        private readonly List<Button> _buttons = new List<Button>();
        private readonly StackPanel _buttonPanel = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
        private readonly CheckBox _dontShowAgain = new CheckBox { Content = "Don't show this again", Visibility = Visibility.Collapsed, Margin = new Thickness(0, 8, 0, 0) };
        private uint? _clickedId;

        public VersatileCustomMessageBox(string message, string title, string question, ImageSource icon)
        {
            Title = title;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;
            MaxWidth = 520;

            var text = new StackPanel { Margin = new Thickness(16) };
            text.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap });
            if (!string.IsNullOrEmpty(question))
            {
                text.Children.Add(new TextBlock { Text = question, TextWrapping = TextWrapping.Wrap, FontWeight = FontWeights.SemiBold, Margin = new Thickness(0, 8, 0, 0) });
            }
            text.Children.Add(_dontShowAgain);

            var body = new DockPanel();
            if (icon != null)
            {
                var image = new Image { Source = icon, Width = 32, Height = 32, Margin = new Thickness(16, 16, 0, 0), VerticalAlignment = VerticalAlignment.Top };
                DockPanel.SetDock(image, Dock.Left);
                body.Children.Add(image);
            }
            body.Children.Add(text);

            var root = new DockPanel();
            _buttonPanel.Margin = new Thickness(16, 0, 16, 16);
            DockPanel.SetDock(_buttonPanel, Dock.Bottom);
            root.Children.Add(_buttonPanel);
            root.Children.Add(body);
            Content = root;
        }

        public bool EnableDontShowAgainCheck
        {
            get => _dontShowAgain.Visibility == Visibility.Visible;
            set => _dontShowAgain.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        public bool DontShowAgainChecked => _dontShowAgain.IsChecked == true;

        public void AddButton(string text, uint id, bool isCancel, bool isDefault)
        {
            var button = new Button { Content = text, Tag = id, IsCancel = isCancel, IsDefault = isDefault, MinWidth = 80, Margin = new Thickness(8, 0, 0, 0), Padding = new Thickness(8, 2, 8, 2) };
            button.Click += (s, e) =>
            {
                _clickedId = id;
                Close();
            };
            _buttons.Add(button);
            _buttonPanel.Children.Add(button);
        }

        /// <summary>Shows the box modally; the id of the clicked button, else the cancel (or last) button's id, else 0.</summary>
        public new uint ShowDialog()
        {
            base.ShowDialog();
            if (_clickedId.HasValue)
            {
                return _clickedId.Value;
            }
            var fallback = _buttons.FirstOrDefault(x => x.IsCancel) ?? _buttons.LastOrDefault();
            return fallback == null ? 0u : (uint)fallback.Tag;
        }
    }
}
