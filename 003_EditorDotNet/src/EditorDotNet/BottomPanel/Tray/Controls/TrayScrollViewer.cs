/*
 * Scrolls the tray horizontally for both the vertical wheel and the Win32 tilt-wheel message,
 * which arrives through a window hook. Whole wheel notches become eased animations of a private
 * dependency property, and its change handler moves the real offset. Touchpad-sized deltas jump
 * straight to the new offset. Two fields let a notch that arrives during an animation build on the
 * pending target.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;

using WPFCommonControls.ExtensionMethods;

namespace EditorDotNet.BottomPanel.Tray.Controls
{
	internal sealed class TrayScrollViewer : ScrollViewer
	{
		#region Constants

		/// <summary>
		/// Horizontal mouse wheel message, handled in WndProc.
		/// </summary>
		private const int WmMouseHWheel = 0x020E;

		private static readonly TimeSpan ScrollAnimationDuration = TimeSpan.FromMilliseconds(250);

		#endregion

		/// <summary>
		/// This is the animation target. HorizontalOffset has no public setter, so each animated
		/// value is forwarded to ScrollToHorizontalOffset.
		/// </summary>
		public static readonly DependencyProperty AnimatedHorizontalOffsetProperty =
			DependencyProperty.Register(
				"AnimatedHorizontalOffset",
				typeof(double),
				typeof(TrayScrollViewer),
				new PropertyMetadata(0.0, OnAnimatedHorizontalOffsetChanged));

		private static void OnAnimatedHorizontalOffsetChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			((TrayScrollViewer) sender).ScrollToHorizontalOffset((double)e.NewValue);
		}

		private DoubleAnimation? _currentAnimation;
		private bool _isAnimating;
		/// <summary>
		/// Holds the target offset of the newest scroll. It is used as a start point only while
		/// _isAnimating is true.
		/// </summary>
		private double _horizontalOffsetAfterAnimation = -1;

		public TrayScrollViewer()
		{
			PreviewMouseWheel += OnPreviewMouseWheel;
			PanningMode = PanningMode.HorizontalOnly;

			// The hook needs the window's HwndSource, which exists only once the control is loaded
			// into a window.
			Loaded += (s, a) =>
			{
				var source = PresentationSource.FromVisual(this) as HwndSource;
				source?.AddHook(WndProc);
			};
		}

		private nint WndProc(nint hwnd, int msg, nint wParam, nint lParam, ref bool handled)
		{
			if (msg == WmMouseHWheel)
			{
				handled = true;
				// The upper 16 bits of wParam carry the signed tilt amount. Negating it matches
				// the vertical wheel convention, where a positive delta scrolls left toward offset
				// 0.
				var wheelDirection = -(ToInt(wParam) >> 16);
				HandleScrollEvent(wheelDirection);
			}

			return IntPtr.Zero;
		}

		private static int ToInt(IntPtr value)
		{
			return IntPtr.Size == 8 ? (int) value.ToInt64() : value.ToInt32();
		}
		
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();
			var horizontalScrollBar = Template.FindName("PART_HorizontalScrollBar", this) as ScrollBar;
			if (horizontalScrollBar != null)
			{
				horizontalScrollBar.ContextMenu = null;
			}
		}
		
		private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
		{
			// The event is always marked handled, so the base viewer never scrolls vertically.
			// Touchpad-sized deltas are dropped on this path.
			e.Handled = true;
			if (!IsScrollingWithTouchpad(e.Delta))
			{
				HandleScrollEvent(e.Delta);
			}
		}

		private void HandleScrollEvent(int delta)
		{
			// Default scroll amount is a sort of notch - just under 1 "column" at a time.
			var scrollAmount = 75;
			// For example, a TrayItemRect 100 wide gives a step of 108 per notch, so a delta of
			// -240 moves 216 to the right.
			if (DataContext is TrayViewModel tray)
			{
				// Add in the right-margin
				scrollAmount = (int) (tray.TrayItemRect.Width + 8);
			}

			// Compensate for touch devices.
			var isScrollingWithTouchpad = IsScrollingWithTouchpad(delta);
			var offsetDelta = isScrollingWithTouchpad
				? delta
				: (delta / 120) * scrollAmount;

			// During an animation the start point is the pending target, so two quick notches from
			// offset 0 with a step of 108 end at 216, not 108.
			var startHorizontalOffset = _isAnimating ? _horizontalOffsetAfterAnimation : HorizontalOffset;
			_horizontalOffsetAfterAnimation = (startHorizontalOffset - offsetDelta).Clamp(0, ScrollableWidth);

			if (Math.Abs(_horizontalOffsetAfterAnimation - startHorizontalOffset) < double.Epsilon)
				return;

			if (_currentAnimation != null)
			{
				// Detaching the handler keeps a superseded animation from clearing _isAnimating
				// when it ends.
				_currentAnimation.Completed -= AnimationOnCompleted;
				_currentAnimation = null;
			}

			if (isScrollingWithTouchpad)
			{
				// No easing allowed for smooth scrolling.
				ScrollToHorizontalOffset(_horizontalOffsetAfterAnimation);
			}
			else
			{
				_currentAnimation = new DoubleAnimation(_horizontalOffsetAfterAnimation, ScrollAnimationDuration)
				{
					EasingFunction = new PowerEase
					{
						EasingMode = EasingMode.EaseOut,
						Power = 8	// 2 - 10 range seems to give the desired effect for the tray. Gives enough that you can see the tray items "scroll".
					}
				};

				_currentAnimation.Completed += AnimationOnCompleted;
				_isAnimating = true;
				// Compose hands off from the current animated value, so a replaced animation
				// continues without a jump.
				BeginAnimation(AnimatedHorizontalOffsetProperty, _currentAnimation, HandoffBehavior.Compose);
			}
		}

		private void AnimationOnCompleted(object sender, EventArgs e)
		{
			_isAnimating = false;
		}

		private static bool IsScrollingWithTouchpad(int delta)
		{
			// Wheel notches come in multiples of 120. Any remainder, such as 30, is treated as
			// touchpad input.
			return Math.Abs(delta) % 120 > 0;
		}
	}
}
