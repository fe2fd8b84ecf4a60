/*
 * Starts a file drag from a list box item in the combine videos dialog, and scrolls the tray
 * sideways while a drag is near its edges. A left press over a ListBoxItem saves the start point
 * and packs that item's file path as FileDrop data. Moving past the system drag distance then
 * records where the drag began on the dialog view model and runs the drag, resetting state when it
 * returns. While the drag is over the dialog, a pointer within 25 pixels of either tray edge runs
 * a timer that shifts the tray's scroll offset, and leaving those bands or the tray stops it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;
#nullable enable
namespace EditorDotNet.CombineVideos.Behaviors
{
	/// <summary>
	/// Handles drag and drop operations from the combine videos dialog library list box.
	/// </summary>
	internal class CombineVideosDragDropBehavior : Behavior<CombineVideosDialog>
	{
		/// <summary>
		/// Fires every 25 ms while a drag is in an edge band; each tick moves the tray by
		/// _autoScrollOffset, so 20 pixels per tick is 800 pixels per second.
		/// </summary>
		private readonly DispatcherTimer _autoScrollTimer;

		/// <summary>
		/// None when idle, Preparing after a press on an item, and Library or Tray while DoDragDrop
		/// is running.
		/// </summary>
		private DragState _dragState;
		/// <summary>
		/// Press point in dialog coordinates, used for both the drag-distance check and the tray
		/// hit test.
		/// </summary>
		private Point _dragStart;
		/// <summary>
		/// Set only together with Preparing, so it is filled whenever a drag actually starts.
		/// </summary>
		private DataObject? _dragData;
		/// <summary>
		/// Either -20 or +20, set by AutoScrollIfDraggingAtEdges before the timer is started.
		/// </summary>
		private double _autoScrollOffset;

		/// <summary>
		/// Constructor.
		/// </summary>
		public CombineVideosDragDropBehavior()
		{
			_autoScrollTimer = new DispatcherTimer
			{
				Interval = TimeSpan.FromMilliseconds(25.0)
			};
			_autoScrollTimer.Tick += DoAutoScroll;
		}

		/// <summary>
		/// Occurs when this behavior is attached to a framework element.
		/// </summary>
		protected override void OnAttached()
		{
			// The preview (tunneling) events reach the dialog before its child controls handle
			// them, so presses and drags are seen anywhere inside it.
			AssociatedObject.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
			AssociatedObject.PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;
			AssociatedObject.PreviewMouseMove += OnPreviewMouseMove;
			AssociatedObject.PreviewDragOver += OnPreviewDragOver;
			AssociatedObject.PreviewDragLeave += OnPreviewDragLeave;
		}

		/// <summary>
		/// Occurs when this behavior is detaching from a framework element.
		/// </summary>
		protected override void OnDetaching()
		{
			AssociatedObject.PreviewMouseLeftButtonDown -= OnPreviewMouseLeftButtonDown;
			AssociatedObject.PreviewMouseLeftButtonUp -= OnPreviewMouseLeftButtonUp;
			AssociatedObject.PreviewMouseMove -= OnPreviewMouseMove;
			AssociatedObject.PreviewDragOver -= OnPreviewDragOver;
			AssociatedObject.PreviewDragLeave -= OnPreviewDragLeave;
		}

		private void OnPreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// A press that is not over a ListBoxItem leaves _dragState unchanged, so no new drag
			// is prepared.
			_dragStart = e.GetPosition(AssociatedObject);
			var listBoxItem = VisualTreeHelper.HitTest(AssociatedObject, _dragStart).VisualHit.FindVisualAncestor<ListBoxItem>();
			if (listBoxItem != null)
			{
				_dragState = DragState.Preparing;
				var videoItem = (EditorDotNet.CombineVideos.ViewModels.VideoItemViewModel)listBoxItem.DataContext;
				var filePath = videoItem.FilePath;
				var filePaths = new[] { filePath };
				_dragData = new DataObject(DataFormats.FileDrop, filePaths);
			}
		}

		private void OnPreviewMouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			// Releasing before the pointer moves far enough cancels the prepared drag, so a plain
			// click never starts one.
			_dragState = DragState.None;
		}

		private void OnPreviewMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
		{
			if ((e.LeftButton != System.Windows.Input.MouseButtonState.Pressed) ||
				(_dragState != DragState.Preparing))
			{
				return;
			}

			var currentPosition = e.GetPosition(AssociatedObject);
			// Movement on either axis is enough; the press position is compared with the current
			// one on each axis separately.
			var dragDistance = (Math.Abs(currentPosition.X - _dragStart.X) >= SystemParameters.MinimumHorizontalDragDistance) || (Math.Abs(currentPosition.Y - _dragStart.Y) >= SystemParameters.MinimumVerticalDragDistance);

			if (dragDistance)
			{
				var dataContext = AssociatedObject.DataContext as EditorDotNet.CombineVideos.ViewModels.CombineVideosDialogViewModel;
				var isMouseClickInsideTrayListBox = AssociatedObject.IsMouseClickWithin(_dragStart, AssociatedObject.TrayListBox);
				// The state is set on both the behavior and the view model, so list box drop
				// handlers can read where the drag began: Library when the press was inside
				// TrayListBox, Tray otherwise.
				_dragState = dataContext!.DragState = isMouseClickInsideTrayListBox ? DragState.Library : DragState.Tray;
				// DoDragDrop does not return until the drop finishes or is cancelled, so the
				// following lines run only after the whole drag.
				DragDrop.DoDragDrop(AssociatedObject, _dragData, DragDropEffects.Copy | DragDropEffects.Move);
				_dragState = dataContext.DragState = DragState.None;
				// Stops any scrolling still running when the drop ended inside an edge band.
				_autoScrollTimer.Stop();
			}
		}

		private void OnPreviewDragOver(object sender, DragEventArgs e)
		{
			// A drag this behavior did not start, such as files from outside the app, is refused
			// here with no drop effect.
			if (_dragState == DragState.None)
			{
				e.Effects = DragDropEffects.None;
				e.Handled = true;
				return;
			}

			var mousePosition = e.GetPosition(AssociatedObject);
			AutoScrollIfDraggingAtEdges(mousePosition);
		}

		private void OnPreviewDragLeave(object sender, DragEventArgs e)
		{
			// DragLeave is also raised when moving between child elements, so the timer stops only
			// when the point no longer hits the tray scroll viewer.
			if (_autoScrollTimer.IsEnabled &&
				VisualTreeHelper.HitTest(AssociatedObject.TrayScrollViewer, e.GetPosition(AssociatedObject.TrayScrollViewer)) == null)
			{
				_autoScrollTimer.Stop();
			}
		}

		private void DoAutoScroll(object? sender, EventArgs e)
		{
			AssociatedObject.TrayScrollViewer.ScrollToHorizontalOffset(AssociatedObject.TrayScrollViewer.HorizontalOffset + _autoScrollOffset);
		}

		private void AutoScrollIfDraggingAtEdges(Point mousePosition)
		{
			// Tray origin in dialog coordinates, the same space as the mouse position passed in.
			var scrollViewerPosition = AssociatedObject.TrayScrollViewer.TransformToAncestor(AssociatedObject).Transform(new Point(0.0, 0.0));
			var scrollViewerSize = new Size(AssociatedObject.TrayScrollViewer.ActualWidth, AssociatedObject.TrayScrollViewer.ActualHeight);
			const int borderSize = 25;
			const int borderScrollValue = 20;

			// Left band: 25 pixels wide and the full height of the tray.
			var boundaryRect = new Rect(scrollViewerPosition.X,
										scrollViewerPosition.Y,
										borderSize,
										scrollViewerSize.Height);

			// Right band: the last 25 pixels of the tray's width.
			var boundaryRect2 = new Rect(scrollViewerPosition.X + scrollViewerSize.Width - borderSize,
										 scrollViewerPosition.Y,
										 borderSize,
										 scrollViewerSize.Height);

			if (boundaryRect.Contains(mousePosition))
			{
				_autoScrollOffset = -borderScrollValue;
				_autoScrollTimer.Start();
			}
			else
			if (boundaryRect2.Contains(mousePosition))
			{
				_autoScrollOffset = borderScrollValue;
				_autoScrollTimer.Start();
			}
			else
			{
				// Outside both bands no scrolling happens, and each DragOver checks the position
				// again.
				_autoScrollTimer.Stop();
			}
		}
	}
}
