/*
 * Code-behind for a dialog that adds or renames stamp categories through text boxes in popups, and
 * passes the list selection to its view model. Pressing Enter runs the ICommand stored in the text
 * box's Tag with the box's text, then closes the enclosing popup. Typed text that contains a
 * character invalid in a file name is swallowed, and a space at the start is blocked.
 */
using System.IO;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using SnagitCommonDotNet.Controls;
using WPFCommonControls.ExtensionMethods;
using WPFCommonControls.Views;

namespace EditorDotNet
{

	public partial class OrganizeStampsDialog : CommonWindow
	{
		public OrganizeStampsDialog()
		{
			InitializeComponent();
		}

		private void OnAddAndRenamePreviewKey(object sender, KeyEventArgs keyEventArgs)
		{
			var textSender = sender as TextBox;
			if (keyEventArgs != null)
			{
				switch (keyEventArgs.Key)
				{
					case Key.Return:
						(textSender?.Tag as ICommand)?.Execute(textSender.Text);
						// Searches the visual tree first and falls back to the logical tree when
						// that search yields null.
						Popup popup = VisualTree.Instance?.FindVisualAncestor<Popup>(textSender) ?? textSender.FindLogicalAncestor<Popup>();
						if (popup != null)
						{
							if (popup.IsOpen)
							{
								popup.IsOpen = false;
							}
						}
						keyEventArgs.Handled = true;
						break;
					case Key.Space:
						// first char can't be a space
						if (textSender != null && textSender.CaretIndex == 0)
						{
							keyEventArgs.Handled = true;
						}
						break;
					default:
						break;
				}
			}
		}

		private void OnAddCategoryPopupClosed(object sender, System.EventArgs e) => NewCategoryNameTextBox.Clear();

		/// <summary>
		/// Re-reads the bound value, so unconfirmed rename edits are discarded.
		/// </summary>
		private void OnRenamePopupClosed(object sender, System.EventArgs e) => RenameCategoryTextBox.GetBindingExpression(TextBox.TextProperty)?.UpdateTarget();

		private void OnSelectedStampsChanged(object sender, SelectionChangedEventArgs e)
		{
			if (DataContext is OrganizeStampsDialogVm model)
			{
				// Each change replaces SelectedStamps with a new collection that holds only the
				// PaintPropertiesVm items.
				model.SelectedStamps = new System.Collections.ObjectModel.ObservableCollection<PaintPropertiesVm>(SelectedStampsItemsControl.SelectedItems.OfType<PaintPropertiesVm>());
			}
		}

		private void OnAddAndRenameTextInput(object sender, TextCompositionEventArgs textCompositionEventArgs)
		{
			SwallowInvalidPathChars(sender, textCompositionEventArgs);
		}

		private static void SwallowInvalidPathChars(object sender, TextCompositionEventArgs textCompositionEventArgs)
		{
			var invalidPathChars = Path.GetInvalidFileNameChars();
			foreach (char invalidPathChar in invalidPathChars)
			{
				// The whole composition is rejected if any character in it is invalid; for
				// example, "a:b" is blocked on Windows.
				if (textCompositionEventArgs.Text.Contains(invalidPathChar))
				{
					textCompositionEventArgs.Handled = true;
					break;
				}
			}
		}
	}
}
