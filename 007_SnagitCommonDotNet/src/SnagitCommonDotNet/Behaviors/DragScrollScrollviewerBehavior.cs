/*
 * Scrolls a ScrollViewer vertically while a drag-and-drop is under way and the cursor is held
 * above or below it. Each PreviewQueryContinueDrag event checks the cursor against the viewer's
 * bounds, records a direction and starts or stops a DispatcherTimer. Each timer tick then moves
 * the vertical offset one step in the recorded direction, so the drag handler and the tick handler
 * share the direction and timer fields.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using System.Windows.Threading;

using TechSmith.Win32;

namespace SnagitCommonDotNet.Behaviors
{
	public class DragScrollScrollviewerBehavior : Behavior<ScrollViewer>
	{
		#region scrolling types
		private enum ScrollDirection
		{
			Up,
			Down
		};
		#endregion

		private ScrollDirection _direction;

		private DispatcherTimer _scrollTimer;

		protected override void OnAttached()
		{
			_scrollTimer = new DispatcherTimer();
			_scrollTimer.Tick += _scrollTimer_Tick;
			// With 10-unit steps every 30 ms, scrolling runs at about 333 units per second.
			_scrollTimer.Interval = TimeSpan.FromMilliseconds(30);
			AssociatedObject.PreviewQueryContinueDrag += AssociatedObject_PreviewQueryContinueDrag;
		}

		protected override void OnDetaching()
		{
			_scrollTimer.IsEnabled = false;
			AssociatedObject.PreviewQueryContinueDrag -= AssociatedObject_PreviewQueryContinueDrag;
		}

		private void AssociatedObject_PreviewQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
		{
			// PointFromScreen turns the screen cursor position into the viewer's own coordinates,
			// so Y below 0 means above the top edge and Y above the height means below the bottom
			// edge.
			var p = AssociatedObject.PointFromScreen(MouseUtils.GetMousePosition());

			// Scrolls up only while content remains above, meaning the offset is still greater
			// than 0.
			if(p.Y < 0 && AssociatedObject.VerticalOffset > 0.0d)
			{
				_direction = ScrollDirection.Up;
				_scrollTimer.IsEnabled = true;
			}
			else if(p.Y > AssociatedObject.RenderSize.Height && AssociatedObject.ScrollableHeight > AssociatedObject.VerticalOffset)
			{
				_direction = ScrollDirection.Down;
				_scrollTimer.IsEnabled = true;
			}
			else
			{
				_scrollTimer.IsEnabled = false;
			}
		}

		private void _scrollTimer_Tick(object sender, EventArgs e)
		{
			// Once the left button is released the timer stops, but this tick still applies one
			// last 10-unit step.
			if(Mouse.LeftButton != MouseButtonState.Pressed)
			{
				_scrollTimer.IsEnabled = false;
			}

			if(_direction == ScrollDirection.Up)
			{
				AssociatedObject.ScrollToVerticalOffset(AssociatedObject.VerticalOffset - 10.0d);
			}
			else
			{
				AssociatedObject.ScrollToVerticalOffset(AssociatedObject.VerticalOffset + 10.0d);
			}
		}
	}
}
