/*
 * Code-behind for a theme list row that numbers its three inner controls for keyboard tab order
 * and lets Escape close an open popup.
 */
using System.Windows;
using System.Windows.Input;
using WPFCommonControls.AttachedBehaviors;
using Button = System.Windows.Controls.Button;
using UserControl = System.Windows.Controls.UserControl;

namespace EditorDotNet.ToolThemes
{
    public partial class ThemeListItem
    {
        private short _tabIndex;

        public ThemeListItem()
        {
            InitializeComponent();
        }

        public short TabIndex
        {
            get => _tabIndex;
            set
            {
                _tabIndex                   = value;
                // Postfix increments give consecutive indices: setting 10 gives the picker 10, the
                // add button 11 and the delete button 12, while the getter still returns 10.
                ThemeListItemColorPicker.TabIndex = value++;
                AddButton.TabIndex          = value++;
                DeleteButton.TabIndex       = value;
            }
        }

        private void OnAddAndRenamePreviewKey(object sender, KeyEventArgs keyEventArgs)
        {
            if (keyEventArgs.Key == Key.Escape)
            {
                CloseColorPickerWhenEscKeyIsPressed();
                // Marking the event handled stops later handlers from also reacting to this
                // Escape.
                keyEventArgs.Handled = true;
            }
        }

        private static void CloseColorPickerWhenEscKeyIsPressed()
        {
            EscapeClosesPopupBehavior.CloseActivePopup();
        }
    }
}
