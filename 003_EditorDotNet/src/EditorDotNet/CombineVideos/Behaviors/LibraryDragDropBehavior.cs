/*
 * Lets library list box items be toggled by a single click instead of the ListBox's own selection.
 * When a drop arrives while the dialog view model marks the drag as coming from the Tray, the
 * dropped file is deselected. The press remembers the item under the pointer, and the release
 * toggles that item only if the pointer is still over it, so press and release must pair on the
 * same item.
 */
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;
namespace EditorDotNet.CombineVideos.Behaviors
{
	/// <summary>
	/// Behavior to handle the drag/drop operations into the library ListBox.
	/// </summary>
	internal sealed class LibraryDragDropBehavior : Behavior<ListBox>
	{
		/// <summary>
		/// Item under the pointer at press time, or null; cleared on every release.
		/// </summary>
		private ListBoxItem? _preSelectedItem;

		/// <summary>
		/// Occurs when this behavior is attached to a framework element.
		/// </summary>
		protected override void OnAttached()
		{
			AssociatedObject.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
			AssociatedObject.PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;
			AssociatedObject.Drop += OnDrop;
		}

		/// <summary>
		/// Occurs when this behavior is detaching from a framework element.
		/// </summary>
		protected override void OnDetaching()
		{
			AssociatedObject.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
			AssociatedObject.PreviewMouseLeftButtonUp -= OnPreviewMouseLeftButtonUp;
			AssociatedObject.Drop -= OnDrop;
		}

		private void OnPreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			var position = e.GetPosition(AssociatedObject);
			var listBoxItem = VisualTreeHelper.HitTest(AssociatedObject, position).VisualHit.FindVisualAncestor<ListBoxItem>();
			if (listBoxItem is not null)
			{
				// Handling the press stops the ListBox from changing the selection itself, so
				// selection changes only through the toggle on release.
				e.Handled = true;
			}

			_preSelectedItem = listBoxItem;
		}

		private void OnPreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			var position = e.GetPosition(AssociatedObject);
			var hitTestResult = VisualTreeHelper.HitTest(AssociatedObject, position);
			if (hitTestResult is not null)
			{
				var visualParent = hitTestResult.VisualHit;
				if (visualParent is not null)
				{
					var listBoxItem = visualParent.FindVisualAncestor<ListBoxItem>();
					// Pressing on one item and releasing on another, or releasing off any item,
					// leaves the selection unchanged.
					if (listBoxItem is not null && listBoxItem == _preSelectedItem)
					{
						listBoxItem.IsSelected = !listBoxItem.IsSelected;
					}
				}
			}

			_preSelectedItem = null;
		}

		private void OnDrop(object sender, DragEventArgs e)
		{
			// Drops from any other drag origin, or with no matching view model, are ignored here.
			if (AssociatedObject.DataContext is EditorDotNet.CombineVideos.ViewModels.CombineVideosDialogViewModel viewModel &&
				viewModel.DragState == DragState.Tray)
			{
				if (e.Data.GetDataPresent(DataFormats.FileDrop))
				{
					var itemsDragged = e.Data.GetData(DataFormats.FileDrop) as string[];
					var filePath = itemsDragged.FirstOrDefault();
					// Only the first dropped path is used, and the view model matches items by
					// file name without extension, so "clip.mp4" is looked up as "clip".
					var fileName = Path.GetFileNameWithoutExtension(filePath);
					viewModel.DeselectItemByFileName(fileName);
				}
			}
		}
	}
}
