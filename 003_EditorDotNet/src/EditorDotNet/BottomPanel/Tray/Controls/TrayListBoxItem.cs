using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace EditorDotNet.BottomPanel.Tray.Controls
{
	/// <summary>
	/// The container for every tray item.
	/// </summary>
	internal sealed class TrayListBoxItem : ListBoxItem
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="TrayListBoxItem"/> class.
		/// </summary>
		/// <param name="trayVm">The <see cref="TrayViewModel"/> for associated with the <see cref="ListBox"/> to which this item will belong.</param>
		public TrayListBoxItem(TrayViewModel trayVm)
		{
			TrayVm = trayVm;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the tray view model for the top level object that this type belongs to.
		/// </summary>
		public TrayViewModel TrayVm { get; }

		#endregion

		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			if (ContextMenu != null)
			{
				// The menu closing is the point where a context-menu selection is released.
				ContextMenu.Closed += OnContextMenuClosed;
			}
		}

		protected override void OnMouseEnter(MouseEventArgs e)
		{
			// To ensure that mouse over does not highlight the item as it is the source during stack dragging.
			if (Mouse.LeftButton == MouseButtonState.Pressed)
			{
				// Handled here so the base does not apply the hover highlight while the left
				// button is held.
				e.Handled = true;
			}

			// If the context menu is about to be opened then do not lose selection of the current item.
			// Previously, there was a mouse event that "re-selected" the item. The only reason that it was set is so that the context menu keyboard shortcuts works.
			// The context menu will automatically set the item as selected so IsSelected is not required.
			if (Mouse.RightButton == MouseButtonState.Pressed)
			{
				// Moving onto an item with the right button held selects it for the context menu;
				// OnMouseLeave releases it.
				SelectForContextMenu();
			}

			if (!e.Handled)
			{
				base.OnMouseEnter(e);
			}
		}

		protected override void OnMouseLeave(MouseEventArgs e)
		{
			// Fixes Snagit tickets 53970 and 54078.
			// If selected for context menu via a right click, then release the selection when moused out while the context menu is not open.
			if (Mouse.RightButton == MouseButtonState.Pressed)
			{
				DeselectForContextMenu();
			}

			base.OnMouseLeave(e);
		}
		
		/// <summary>
		/// Presses that are not on a Button are marked handled so the base selection logic does not
		/// run on press; selection happens on release.
		/// </summary>
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			if (e.Source is Button)
			{
				// Don't handle the event if this is a Button. This will allow the Button to click.
				base.OnMouseLeftButtonDown(e);
			}
			else
			{
				e.Handled = true;
				
				if (e.ButtonState == MouseButtonState.Pressed)
				{
					// If the left mouse button begins the capture process, then allow the parent
					// ListBoxItem to handle the event - otherwise mouse capture is lost. The base
					// Selector.OnMouseLeftButtonDown method must check the Mouse.Capture property
					// to see if the LeftMouseButtonDown event should be handled. Since the base
					// class may be written to assume that it is in control of capture, a conflict
					// may result. We should rather handle the event only if this item succeeded in
					// capturing the mouse.
					CaptureMouse();
					if (IsMouseCaptured && e.ButtonState != MouseButtonState.Pressed)
					{
						ReleaseMouseCapture();
					}
				}
			}
		}

		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			if (e.Source is Button)
			{
				// Don't handle the event if this is a Button. This will allow the Button to click.
				base.OnMouseLeftButtonUp(e);
			}
			else 
			{
				// Only an item that captured the mouse on press processes the release. The base
				// press handler is invoked here with the release args.
				if (IsMouseCaptured)
				{
					ReleaseMouseCapture();
					// Clears any context-menu selection before the click selection is applied.
					TrayVm.ClearContextMenuSelection();

					// IsSelected is set in PreviewMouseDown.
					// Add any items that were ctrl-selected to a selection of one.
					base.OnMouseLeftButtonDown(e);
				}

				e.Handled = true;
			}
		}

		/// <summary>
		/// Base is not called, so a right press never sets IsSelected directly; the item is marked
		/// through the view model only.
		/// </summary>
		protected override void OnMouseRightButtonDown(MouseButtonEventArgs e)
		{
			SelectForContextMenu();
		}

		private void OnContextMenuClosed(object sender, RoutedEventArgs e)
		{
			// Deselect the item on context menu close unless the context menu is open or the item is still right-clicked under the mouse.
			// Fixes Snagit tickets 55347, 55356, and 55446.
			if (ContextMenu?.IsOpen != true && (Mouse.RightButton != MouseButtonState.Pressed || !IsMouseOver))
			{
				DeselectForContextMenu();
			}
		}

		private void SelectForContextMenu()
		{
			// Only an unselected item with a visible context menu is selected for the context menu.
			// Fixes Snagit ticket 53891.
			if (IsSelected || ContextMenu?.Visibility != Visibility.Visible)
				return;

			// Items whose DataContext is not a TrayItemViewModel are ignored. Focus lets the
			// context menu keyboard shortcuts target this item.
			if (DataContext is TrayItemViewModel item)
			{
				TrayVm.SelectForContextMenu(item);
				Focus();
			}
		}

		private void DeselectForContextMenu()
		{
			if (DataContext is TrayItemViewModel item)
			{
				TrayVm.DeselectForContextMenu(item);
			}
		}
	}
}
