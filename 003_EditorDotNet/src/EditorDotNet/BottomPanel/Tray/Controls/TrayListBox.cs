using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using SnagitCommonDotNet.Utilities;

namespace EditorDotNet.BottomPanel.Tray.Controls
{
	/// <summary>
	/// Horizontal tray list with extended selection, vertical arrows remapped to horizontal, and
	/// Tab stepping through items.
	/// </summary>
	internal sealed class TrayListBox : ListBox
	{
		public TrayListBox()
		{
			SelectionMode = SelectionMode.Extended;

			SelectionChanged += OnSelectionChanged;

			PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;
		}

		private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Ensure the last selected item is visible. This corrects flickering issues in the tray when selecting an item while it is changing sizes.
			if (ItemContainerGenerator.Status == System.Windows.Controls.Primitives.GeneratorStatus.ContainersGenerated &&
				e.AddedItems.Count > 0)
			{
				var lastSelectedItem = e.AddedItems[e.AddedItems.Count - 1];
				var lastSelectedListBoxItem = ItemContainerGenerator.ContainerFromItem(lastSelectedItem) as FrameworkElement;
				if (lastSelectedListBoxItem != null)
				{
					lastSelectedListBoxItem.BringIntoView();
				}
			}
		}

		/// <summary>
		/// A Ctrl-only release over the selected item's own visuals is marked handled, so the
		/// release does not reach the bubbling button-up handlers.
		/// </summary>
		private void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			if (SelectedItem == null || !IsOnlyCtrlKeyDown())
				return;

			var selectedContainer = ItemContainerGenerator.ContainerFromItem(SelectedItem) as UIElement;
			if (selectedContainer != null)
			{
				var p = e.GetPosition(selectedContainer);
				var element = VisualTreeHelper.HitTest(selectedContainer, p);
				if (element != null)
				{
					e.Handled = true;
				}
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			var handled = false;

			switch (e.Key)
			{
				case Key.Space:
				{
					// Space on an already focused item is swallowed.
					var hasFocusedItem = SelectedItem != null && (ItemContainerGenerator.ContainerFromItem(SelectedItem) as UIElement)?.IsFocused == true;
					handled = hasFocusedItem;
					if (!hasFocusedItem)
					{
						// The normal list box handling for space is only to deselect in certain cases.
						// If the previous code did not have focus, then act as if the item was clicked
						// by focusing this when clicking space. The "enter" key should behave the
						// same.
						var prevFocusedElement = Keyboard.FocusedElement;
						base.OnKeyDown(e);
						handled = true;

						// Pumps pending messages so the focus change from the base handler
						// completes before focus is put back.
						UIMessageProcessor.DoEvents();

						prevFocusedElement.Focus();
					}
					break;
				}

				case Key.Up:
				case Key.Down:
				{
					// Map the vertical arrow keys to the horizontal ones, as the tray runs horizontally.
					base.OnKeyDown(new KeyEventArgs(e.KeyboardDevice, e.InputSource, e.Timestamp, e.Key == Key.Up ? Key.Left : Key.Right)
					{
						RoutedEvent = Keyboard.KeyDownEvent,
					});
					handled = true;
					break;
				}

				case Key.Tab:
				{
					var isShiftKeyDown = IsOnlyShiftKeyDown();

					// At the first item (Shift+Tab) or the last item (Tab), the key is left
					// unhandled so focus can leave the tray.
					if (Items.Count > 0 &&
						!(isShiftKeyDown && SelectedItems.Contains(Items[0])) &&
						!(!isShiftKeyDown && SelectedItems.Contains(Items[Items.Count - 1])))
					{
						// Allow the tab to go and focus something else.
						SelectionMode = SelectionMode.Single;

						// Move the selection left with shift + tab and right with tab.
						base.OnKeyDown(new KeyEventArgs(e.KeyboardDevice, e.InputSource, e.Timestamp, isShiftKeyDown ? Key.Left : Key.Right)
						{
							RoutedEvent = Keyboard.KeyDownEvent,
						});

						// Single mode was needed only for the synthesized arrow, so a held Shift
						// moves the selection rather than extending it.
						SelectionMode = SelectionMode.Extended;
						handled = true;
					}

					break;
				}

				default:
				{
					// Do not handled else the tray may never get focus.
					break;
				}
			}

			if (handled)
			{
				e.Handled = true;
			}
			else
			{
				base.OnKeyDown(e);
			}
		}

		private static bool IsOnlyCtrlKeyDown()
		{
			// Alt and Windows keys are ignored; only the Ctrl and Shift combination is checked.
			return (Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) == ModifierKeys.Control;
		}

		private static bool IsOnlyShiftKeyDown()
		{
			return (Keyboard.Modifiers & (ModifierKeys.Control | ModifierKeys.Shift)) == ModifierKeys.Shift;
		}

		protected override DependencyObject GetContainerForItemOverride()
		{
			// DataContext must be the TrayViewModel whenever containers are generated, or this
			// cast throws.
			return new TrayListBoxItem((TrayViewModel) DataContext);
		}
	}
}
