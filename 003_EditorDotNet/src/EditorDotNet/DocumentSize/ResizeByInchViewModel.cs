/*
 * Shows the document size in inches. It keeps its own inch values beside the base class's pixel
 * size and converts between them through the context's DPI. With resampling on, typing inches
 * changes the pixel size at a fixed DPI. With resampling off, the pixels stay fixed and the DPI is
 * recomputed instead. It listens to the context so the upper limit is re-announced when DPI or
 * resampling changes, and Cleanup must be called to drop that subscription.
 */
using System;
using System.ComponentModel;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.DocumentSize
{
	internal sealed class ResizeByInchViewModel : ResizeViewModel
	{
		private double _inchWidth;
		private double _inchHeight;

		public ResizeByInchViewModel(DocumentSizeVm context, double pixelWidth, double pixelHeight)
			: base(context, pixelWidth, pixelHeight)
		{
			// For example, 300 pixels at 150 DPI starts as 2 inches.
			_inchWidth = pixelWidth / Context.Dpi;
			_inchHeight = pixelHeight / Context.Dpi;

			context.PropertyChanged += OnContextPropertyChanged;
		}

		public override void Cleanup()
		{
			Context.PropertyChanged -= OnContextPropertyChanged;
		}

		#region Properties

		public override double DimensionMin => 0.1;

		/// <summary>
		/// With resampling on, the limit is the pixel maximum converted to inches and rounded to
		/// two places.
		/// </summary>
		public override double DimensionMax => Context.Resample ? Math.Round(Context.GetPixelMax() / (double) Context.Dpi, 2) : Math.Min(PixelWidth, PixelHeight);

		public override string UnitLabel => "in";

		public override string AllowedCharacterRegex => @"^[0-9]?[.]?[,]?$";

		#endregion

		#region Private Methods

		private double ClampInchValue(double value)
		{
			return Math.Max(DimensionMin, Math.Min(DimensionMax, value));
		}

		#endregion

		#region Overrides

		public override void UpdatePixelDimensions(double pixelWidth, double pixelHeight)
		{
			_inchWidth = pixelWidth / Context.Dpi;
			_inchHeight = pixelHeight / Context.Dpi;
			base.UpdatePixelDimensions(pixelWidth, pixelHeight);
		}

		private void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == nameof(Context.Dpi) || e.PropertyName == nameof(Context.Resample))
			{
				OnPropertyChanged(nameof(DimensionMax));
			}
		}

		protected override double GetWidth()
		{
			return Math.Round(_inchWidth, 2, MidpointRounding.AwayFromZero);
		}

		protected override bool SetWidth(double value)
		{
			value = ClampInchValue(value);

			// Uses the base tolerance of 0.005, so a value that differs only after clamping or
			// rounding is treated as no change.
			if (AreEqual(_inchWidth, value)) return false;

			_inchWidth = value;

			if (Context.KeepAspectRatio)
			{
				Height = Context.AspectRatio.GetHeightFromWidth(value);
			}

			if (Context.Resample)
			{
				// For example, 3 inches at 150 DPI becomes 450 pixels, clamped between 1 and the
				// pixel maximum.
				PixelWidth = ClampPixelValue(value * Context.Dpi);
			}
			else
			{
				// For example, 300 pixels set to 4 inches gives round(300 / 4) = 75 DPI, and the
				// pixel size is left untouched.
				Context.Dpi = (int) Math.Round(PixelWidth / value, MidpointRounding.AwayFromZero);
			}

			return true;
		}

		protected override double GetHeight()
		{
			return Math.Round(_inchHeight, 2, MidpointRounding.AwayFromZero);
		}

		protected override bool SetHeight(double value)
		{
			value = ClampInchValue(value);

			if (AreEqual(_inchHeight, value)) return false;

			_inchHeight = value;

			if (Context.KeepAspectRatio)
			{
				Width = Context.AspectRatio.GetWidthFromHeight(value);
			}

			if (Context.Resample)
			{
				PixelHeight = ClampPixelValue(value * Context.Dpi);
			}
			else
			{
				Context.Dpi = (int) Math.Round(PixelHeight / value, MidpointRounding.AwayFromZero);
			}

			return true;
		}

		public override void UpdateDpi(int oldDpi, int newDpi)
		{
			base.UpdateDpi(oldDpi, newDpi);

			// With resampling on, the base class has already rescaled the pixels and the inches
			// stay the same. Without resampling the pixels are fixed, so the inches are recomputed
			// from the new DPI.
			if (Context.Resample) return;

			_inchWidth = ClampInchValue(PixelWidth / newDpi);
			_inchHeight = ClampInchValue(PixelHeight / newDpi);
			OnPropertyChanged(nameof(Width));
			OnPropertyChanged(nameof(Height));
		}

		#endregion
	}
}
