/*
 * Dialog window for new-image settings that closes on a plain Escape press the base window did not
 * handle.
 */
using SnagitCommonDotNet;
using SnagitCommonDotNet.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace EditorDotNet.NewImageDialog
{
    /// <summary>
    /// Interaction logic for NewImageDialogContent.xaml
    /// </summary>
    public partial class NewImageDialogContent : CommonWindow
    {
        public NewImageDialogContent()
        {
            InitializeComponent();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Escape with any modifier key held, or a key already handled by the base, leaves the
            // window open.
            if(!e.Handled && e.Key == Key.Escape && Keyboard.Modifiers == ModifierKeys.None)
            {
                Close();
            }
        }
    }
}
