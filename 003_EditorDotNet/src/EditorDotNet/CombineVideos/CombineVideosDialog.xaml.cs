/*
 * Lets the user remove a video from the combine list from the keyboard. When Space, Backspace or
 * Delete is pressed on a tray item, the item is deselected through the view model. Keyboard focus
 * then moves to a neighbouring tray item, or to the library list when none is left.
 */
using System.Windows.Controls;
using System.Windows.Input;
using EditorDotNet.BottomPanel.Tray.Controls;
using EditorDotNet.CombineVideos.ViewModels;
using SnagitCommonDotNet.Controls;

namespace EditorDotNet.CombineVideos
{
	public partial class CombineVideosDialog : CommonWindow
	{
		public CombineVideosDialog()
		{
			InitializeComponent();
		}

		private void OnTrayListBoxItemKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Space ||
				e.Key == Key.Back ||
				e.Key == Key.Delete)
			{
				if (sender is ListBoxItem listBoxItem &&
					listBoxItem.DataContext is VideoItemViewModel itemViewModel)
				{
					// The tray count is read before deselecting. With three items, removing item 3
					// gives 2, the previous item. Removing item 2 also gives 2, and after
					// renumbering that index belongs to the item that followed.
					int newSortIndex = itemViewModel.SelectionIndex == TrayListBox.Items.Count ?
						itemViewModel.SelectionIndex - 1 : itemViewModel.SelectionIndex;
					((CombineVideosDialogViewModel)DataContext).DeselectItem(itemViewModel);

					// Removing the only item gives index 0, so focus falls back to the library
					// list.
					if (newSortIndex > 0)
					{
						foreach (var itemObj in TrayListBox.Items)
						{
							if (itemObj is VideoItemViewModel trayItemVm &&
								trayItemVm.SelectionIndex == newSortIndex)
							{
								(TrayListBox.ItemContainerGenerator.ContainerFromItem(trayItemVm) as ListBoxItem).Focus();
							}
						}
					}
					else
					{
						LibraryListBox.Focus();
					}
				}
			}
		}
	}
}
