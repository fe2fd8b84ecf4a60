/*
 * Caps the attached element's maximum size so that a thumbnail smaller than its tray slot is drawn
 * at its own pixel size instead of being stretched. The slot is measured in physical pixels at the
 * window DPI. The cap is recalculated whenever any of the three properties changes and again when
 * the behavior is attached.
 */
using System;
using System.Windows;

using Microsoft.Xaml.Behaviors;

namespace EditorDotNet.BottomPanel.Tray.Controls
{
	internal sealed class IgnoreDpiTrayThumbnailBehavior : Behavior<FrameworkElement>
	{
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="IgnoreDpiTrayThumbnailBehavior"/> class.
		/// </summary>
		public IgnoreDpiTrayThumbnailBehavior()
		{
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the dimensions of tray items.
		/// </summary>
		public Rect SizeRect
		{
			get
			{
				return (Rect) GetValue(SizeRectProperty);
			}
			set
			{
				SetValue(SizeRectProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the pixel dimensions of the associated thumbnail image.
		/// </summary>
		public Size ItemPixelDimensions
		{
			get
			{
				return (Size) GetValue(ItemPixelDimensionsProperty);
			}
			set
			{
				SetValue(ItemPixelDimensionsProperty, value);
			}
		}

		/// <summary>
		/// Gets or sets the DPI of the window.
		/// </summary>
		public int WindowDpi
		{
			get
			{
				return (int) GetValue(WindowDpiProperty);
			}
			set
			{
				SetValue(WindowDpiProperty, value);
			}
		}

		#endregion

		#region Dependency Properties

		public static readonly DependencyProperty SizeRectProperty =
			DependencyProperty.Register(
				nameof(SizeRect),
				typeof(Rect),
				typeof(IgnoreDpiTrayThumbnailBehavior),
				new PropertyMetadata(Rect.Empty, OnSizePropertyChanged));

		public static readonly DependencyProperty ItemPixelDimensionsProperty =
			DependencyProperty.Register(
				nameof(ItemPixelDimensions),
				typeof(Size),
				typeof(IgnoreDpiTrayThumbnailBehavior),
				new PropertyMetadata(new Size(0, 0), OnSizePropertyChanged));

		public static readonly DependencyProperty WindowDpiProperty =
			DependencyProperty.Register(
				nameof(WindowDpi),
				typeof(int),
				typeof(IgnoreDpiTrayThumbnailBehavior),
				new PropertyMetadata(0, OnSizePropertyChanged));

		#endregion

		/// <summary>
		/// One callback is shared by all three properties, so a change to any of them recomputes
		/// the cap.
		/// </summary>
		private static void OnSizePropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var behavior = (IgnoreDpiTrayThumbnailBehavior) sender;
			behavior.UpdateThumbnailSize();
		}

		private void UpdateThumbnailSize()
		{
			// Property values can arrive before the behavior is attached; OnAttached repeats the
			// calculation once there is an element.
			if (AssociatedObject == null)
				return;

			// 96 DPI gives a scale of 1. For example, a WindowDpi of 144 gives 1.5, so a 100 by 80
			// SizeRect becomes a 150 by 120 pixel slot.
			var dpiScale = WindowDpi / 96.0;
			var scaledTrayItemSize = new Size(SizeRect.Width * dpiScale, SizeRect.Height * dpiScale);

			// The image is capped only when it is smaller in both directions. The epsilon test
			// keeps a zero DPI from causing a division by zero.
			if (ItemPixelDimensions.Width < scaledTrayItemSize.Width &&
				ItemPixelDimensions.Height < scaledTrayItemSize.Height &&
				Math.Abs(dpiScale) > double.Epsilon)
			{
				var reciprocal = 1.0 / dpiScale;
				// This converts pixels back to device-independent units. At a scale of 1.5, a 120
				// by 90 image gets a cap of 80 by 60, which renders as 120 by 90 physical pixels.
				AssociatedObject.MaxWidth = ItemPixelDimensions.Width * reciprocal;
				AssociatedObject.MaxHeight = ItemPixelDimensions.Height * reciprocal;
			}
			else
			{
				// Clears any earlier cap so the element sizes normally.
				AssociatedObject.MaxWidth = double.PositiveInfinity;
				AssociatedObject.MaxHeight = double.PositiveInfinity;
			}
		}

		protected override void OnAttached()
		{
			// Makes any render transform on the element act about its center.
			AssociatedObject.RenderTransformOrigin = new Point(0.5, 0.5);

			UpdateThumbnailSize();
		}
	}
}
