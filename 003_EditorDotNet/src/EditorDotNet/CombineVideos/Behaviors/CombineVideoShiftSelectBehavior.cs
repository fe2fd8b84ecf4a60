/*
 * Extends shift-click selection in a ListBox of VideoItemViewModel items by setting IsSelected on
 * each item between a remembered anchor and the clicked item. Each change made without Shift sets
 * the anchor. With Shift held, an added item grows the range from the anchor, and a removed item
 * shrinks it back from the last shift-selected item. The IsSelected writes raise SelectionChanged
 * again, so a flag makes those nested events be ignored.
 */
using EditorDotNet.CombineVideos.ViewModels;
using Microsoft.Xaml.Behaviors;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace EditorDotNet.CombineVideos
{
	internal class CombineVideoShiftSelectBehavior : Behavior<ListBox>
	{
		private VideoItemViewModel _anchor;
		private VideoItemViewModel _lastSelect;
		private bool _updating;

		protected override void OnAttached()
		{
			AssociatedObject.SelectionChanged += AssociatedObject_SelectionChanged;
		}

		private void AssociatedObject_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (!_updating)
			{
				_updating = true;
				HandleSelectionChanged(e);
				_updating = false;
			}
		}

		private void HandleSelectionChanged(SelectionChangedEventArgs e)
		{
			bool isShiftPressed = Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
			if (_anchor != null &&
				isShiftPressed &&
				e.AddedItems.Count > 0)
			{
				var items = AssociatedObject.Items.Cast<VideoItemViewModel>().ToList();
				int endIndex = items.IndexOf(e.AddedItems[0] as VideoItemViewModel);
				SelectBetween(items, items.IndexOf(_anchor), endIndex);

				_lastSelect = e.AddedItems[0] as VideoItemViewModel;
			}
			else if (isShiftPressed &&
					 _anchor != null &&
					 _lastSelect != null &&
					 e.RemovedItems.Count > 0)
			{
				var items = AssociatedObject.Items.Cast<VideoItemViewModel>().ToList();
				int endIndex = items.IndexOf(e.RemovedItems[0] as VideoItemViewModel);
				SelectBetween(items, items.IndexOf(_lastSelect), endIndex, false);
				// Shrinking: items after the old end, up to and including the removed item, are
				// cleared, then the old end is cleared and the removed item becomes the new end
				// and stays selected.
				_lastSelect.IsSelected = false;
				_lastSelect = e.RemovedItems[0] as VideoItemViewModel;
				_lastSelect.IsSelected = true;
			}
			
			if (!isShiftPressed)
			{
				_anchor = e.AddedItems.Count > 0 ? e.AddedItems[0] as VideoItemViewModel : null;
			}
		}

		private void SelectBetween(List<VideoItemViewModel> items, int a, int b, bool selected = true)
		{
			// Steps from a toward b, skipping a and including b: a=2, b=5 sets items 3, 4 and 5,
			// and a=5, b=2 sets items 4, 3 and 2.
			while (a < b) { items[++a].IsSelected = selected; }
			while (a > b) { items[--a].IsSelected = selected; }
		}
	}
}
