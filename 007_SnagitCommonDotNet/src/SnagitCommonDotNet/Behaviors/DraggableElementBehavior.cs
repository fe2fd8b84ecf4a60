/*
 * Makes a FrameworkElement draggable when the mouse moves with the left button pressed, and picks
 * one of three modes on each move. If MouseCaptureElement is set, the drag is driven by hand: a
 * bitmap snapshot floats in its own topmost window, that element captures the mouse, its MouseMove
 * runs MouseCaptureMouseMoveCommand and moves the snapshot, and its MouseUp ends the drag and runs
 * DragCompletedCommand. Otherwise DragDrop.DoDragDrop runs the drag, and GiveFeedback keeps the
 * snapshot under the cursor when DraggingVisual is set. The payload comes from DragData or the
 * DataContext and can be cloned.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Shapes;
using Microsoft.Xaml.Behaviors;
using System.Windows.Interop;

using SnagitCommonDotNet.Utilities;

using TechSmith.Win32;

namespace SnagitCommonDotNet.Behaviors
{
	public class DraggableElementBehavior : Behavior<FrameworkElement>
	{
		public static readonly DependencyProperty MouseCaptureElementProperty = DependencyProperty.Register("MouseCaptureElement", typeof(FrameworkElement), typeof(DraggableElementBehavior));
		public static readonly DependencyProperty MouseCaptureMouseMoveCommandProperty = DependencyProperty.Register("MouseCaptureMouseMoveCommand", typeof(ICommand), typeof(DraggableElementBehavior));
		public static readonly DependencyProperty DragCompletedCommandProperty = DependencyProperty.Register("DragCompletedCommand", typeof(ICommand), typeof(DraggableElementBehavior));
		public static readonly DependencyProperty DragDataProperty = DependencyProperty.Register("DragData", typeof(object), typeof(DraggableElementBehavior));
		public static readonly DependencyProperty DragDropEffectsProperty = DependencyProperty.Register("DragDropEffects", typeof(DragDropEffects), typeof(DraggableElementBehavior), new PropertyMetadata(DragDropEffects.None));
		public static readonly DependencyProperty DraggingVisualProperty = DependencyProperty.Register("DraggingVisual", typeof(FrameworkElement), typeof(DraggableElementBehavior));
		/// <summary>
		/// Binds two-way by default, so a bound view model sees the drag start and end.
		/// </summary>
		public static readonly DependencyProperty IsDraggingProperty = DependencyProperty.Register("IsDragging", typeof(bool), typeof(DraggableElementBehavior), new FrameworkPropertyMetadata(false) { BindsTwoWayByDefault = true });
		public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.Register("IsEnabled", typeof(bool), typeof(DraggableElementBehavior), new PropertyMetadata(true));
		public static readonly DependencyProperty CloneDataProperty = DependencyProperty.Register("CloneData", typeof(bool), typeof(DraggableElementBehavior), new PropertyMetadata(false));

		public FrameworkElement MouseCaptureElement
		{
			get { return (FrameworkElement)GetValue(MouseCaptureElementProperty); }
			set { SetValue(MouseCaptureElementProperty, value); }
		}

		public ICommand MouseCaptureMouseMoveCommand
		{
			get { return (ICommand)GetValue(MouseCaptureMouseMoveCommandProperty); }
			set { SetValue(MouseCaptureMouseMoveCommandProperty, value); }
		}

		public ICommand DragCompletedCommand
		{
			get { return (ICommand)GetValue(DragCompletedCommandProperty); }
			set { SetValue(DragCompletedCommandProperty, value); }
		}

		public object DragData
		{
			get { return GetValue(DragDataProperty); }
			set { SetValue(DragDataProperty, value); }
		}

		public DragDropEffects DragDropEffects
		{
			get { return (DragDropEffects)GetValue(DragDropEffectsProperty); }
			set { SetValue(DragDropEffectsProperty, value); }
		}

		public FrameworkElement DraggingVisual
		{
			get { return (FrameworkElement)GetValue(DraggingVisualProperty); }
			set { SetValue(DraggingVisualProperty, value); }
		}

		public bool IsDragging
		{
			get { return (bool)GetValue(IsDraggingProperty); }
			set { SetValue(IsDraggingProperty, value); }
		}

		public bool IsEnabled
		{
			get { return (bool)GetValue(IsEnabledProperty); }
			set { SetValue(IsEnabledProperty, value); }
		}

		public bool CloneData
		{
			get { return (bool)GetValue(CloneDataProperty); }
			set { SetValue(CloneDataProperty, value); }
		}

		/// <summary>
		/// Static, so one floating window is shared by all instances; while it is non-null, a
		/// second capture-mode drag cannot start.
		/// </summary>
		private static Window _draggingWindow;
		/// <summary>
		/// Payload taken at the start of a capture-mode drag, passed to both commands and cleared
		/// on mouse up.
		/// </summary>
		private object _draggingData;

		protected override void OnAttached()
		{
			AssociatedObject.MouseMove += AssociatedObjectMouseMove;
			AssociatedObject.GiveFeedback += AssociatedObjectGiveFeedback;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.MouseMove -= AssociatedObjectMouseMove;
			AssociatedObject.GiveFeedback -= AssociatedObjectGiveFeedback;
		}

		private void AssociatedObjectMouseMove(object sender, MouseEventArgs mouseEventArgs)
		{
			if(!IsEnabled)
			{
				return;
			}

			if(sender is FrameworkElement && mouseEventArgs.LeftButton == MouseButtonState.Pressed)
			{
				if(MouseCaptureElement != null)
				{
					// MouseMove keeps firing while the button is held, so this check stops each
					// later move from creating another window and subscribing the handlers again.
					if(_draggingWindow != null)
					{
						return;
					}

					// When no separate dragging visual is given, the associated element itself is
					// snapshotted.
					CreateDraggingVisual(DraggingVisual ?? AssociatedObject);

					MouseCaptureElement.CaptureMouse();

					// in this mode, let the CaptureElementMouseMove handler call back to this class to determine if the drag has completed
					IsDragging = true;

					MouseCaptureElement.MouseMove += CaptureElementMouseMove;
					MouseCaptureElement.MouseUp += CaptureElementMouseUp;

					_draggingData = GetDragData();
				}
				else if(DraggingVisual != null)
				{
					CreateDraggingVisual(DraggingVisual);

					// In this scenario, let WPF handle the dragging. It is required to create the adorner here because the custom visual element
					// must be created before entering the DoDragDrop method since DoDragDrop blocks on the UI thread until the dragging is complete.
					IsDragging = true;
					// DoDragDrop blocks until the drop finishes or is cancelled, so IsDragging is
					// true only for that span.
					DragDrop.DoDragDrop(AssociatedObject, GetDragData(), DragDropEffects);
					IsDragging = false;

					// The floating window is removed only after DoDragDrop has returned.
					StopFloatingVisual();
				}
				else
				{
					// With no visual assigned, itemsControlMouse UI will represent the drag/drop operation, do not cause dragging visual element to be presented
					IsDragging = true;
					DragDrop.DoDragDrop(AssociatedObject, GetDragData(), DragDropEffects);
					IsDragging = false;
				}
			}
		}

		private object GetDragData()
		{
			var dataContext = DragData ?? AssociatedObject.DataContext;
			// The payload is cloned only when CloneData is true and the object implements
			// ICloneable; otherwise the same instance is passed, and it is null when both DragData
			// and DataContext are null.
			return CloneData && dataContext is ICloneable ? ((ICloneable)dataContext).Clone() : dataContext;
		}

		private void CaptureElementMouseMove(object sender, MouseEventArgs args)
		{
			if(MouseCaptureMouseMoveCommand != null)
			{
				// DraggingHost is filled only when the capture element is an ItemsControl and
				// stays null otherwise.
				MouseCaptureMouseMoveCommand.Execute(new DraggableElementMouseCaptureCommandParameters(MouseCaptureElement, _draggingData) { DraggingHost = MouseCaptureElement as ItemsControl });
			}

			RenderDraggingVisualUnderMouse();
		}

		private void CaptureElementMouseUp(object sender, EventArgs args)
		{
			IsDragging = false;
			StopFloatingVisual();

			// Removing these handlers ends capture mode, and StopFloatingVisual has already
			// cleared the window, so the next pressed MouseMove can start a new drag.
			MouseCaptureElement.MouseMove -= CaptureElementMouseMove;
			MouseCaptureElement.MouseUp -= CaptureElementMouseUp;
			MouseCaptureElement.ReleaseMouseCapture();

			if(DragCompletedCommand != null)
			{
				DragCompletedCommand.Execute(new DraggableElementMouseCaptureCommandParameters(MouseCaptureElement, _draggingData));
			}

			_draggingData = null;
		}

		private void AssociatedObjectGiveFeedback(object sender, GiveFeedbackEventArgs e)
		{
			if(DraggingVisual != null)
			{
				RenderDraggingVisualUnderMouse();
				// Turning off the default cursors and marking the event handled keeps the system
				// drag cursor from showing alongside the snapshot.
				e.UseDefaultCursors = false;
				e.Handled = true;
			}
		}

		private void CreateDraggingVisual(FrameworkElement frameworkElement)
		{
			// The snapshot is rendered at the element's own DPI and sized to its ActualWidth and
			// ActualHeight.
			var dpi = UtilityMethods.GetDpiOfVisual(frameworkElement);
			var visualBrush = new ImageBrush(UtilityMethods.RenderVisualAsBitmap(frameworkElement, dpi.DpiX, dpi.DpiY));
			var visualRectangle = new Rectangle
			{
				Width = frameworkElement.ActualWidth,
				Height = frameworkElement.ActualHeight,
				IsHitTestVisible = false,
				Fill = visualBrush,
				Effect = new DropShadowEffect
				{
					Direction = 270,
					ShadowDepth = 2,
					BlurRadius = 10,
					Opacity = 0.5
				}
			};

			// The window is borderless, transparent, topmost and absent from the taskbar, so only
			// the shadowed snapshot shows above other windows.
			_draggingWindow = new Window
			{
				SizeToContent = SizeToContent.WidthAndHeight,
				Content = visualRectangle,
				WindowStyle = WindowStyle.None,
				ResizeMode = ResizeMode.NoResize,
				AllowsTransparency = true,
				ShowInTaskbar = false,
				Topmost = true,
				Background = Brushes.Transparent,
				IsHitTestVisible = false,
			};
			_draggingWindow.Show();

			var handle = new WindowInteropHelper(_draggingWindow).Handle;
			var extendedStyle = NativeMethods.GetWindowLong(handle, NativeMethods.GWL_EXSTYLE);
			// OR-ing WS_EX_TRANSPARENT into the existing extended style lets mouse input pass
			// through the window to whatever lies beneath the cursor.
			NativeMethods.SetWindowLong(handle, NativeMethods.GWL_EXSTYLE, extendedStyle | NativeMethods.WS_EX_TRANSPARENT);

			RenderDraggingVisualUnderMouse();
		}

		private void RenderDraggingVisualUnderMouse()
		{
			if(_draggingWindow == null)
			{
				return;
			}

			var cursorPosition = MouseUtils.GetMousePosition();
			// The cursor position is run through ScaleUI.ConvertPixelsToPoints before it is used
			// as a window position.
			ScaleUI.ConvertPixelsToPoints(ref cursorPosition);

			var windowOffset = OffsetFromCenterOfWindowToPoint(_draggingWindow, cursorPosition);
			_draggingWindow.Left = windowOffset.X;
			_draggingWindow.Top = windowOffset.Y;
		}

		/// <summary>
		/// The result is the top-left position that centres the window on the point; for example, a
		/// 200x100 window with the point at (500, 300) gives (400, 250).
		/// </summary>
		private Vector OffsetFromCenterOfWindowToPoint(Window window, Point point)
		{
			var adornedCenter = new Point(window.ActualWidth / 2.0d, window.ActualHeight / 2.0d);

			return new Vector(
				point.X - adornedCenter.X,
				point.Y - adornedCenter.Y);
		}

		private void StopFloatingVisual()
		{
			// Does nothing when there is no window, so both end-of-drag paths can call it.
			if(_draggingWindow != null)
			{
				_draggingWindow.Close();
				_draggingWindow = null;
			}
		}
	}
}
