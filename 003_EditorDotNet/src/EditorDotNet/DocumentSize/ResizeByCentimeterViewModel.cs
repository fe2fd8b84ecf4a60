using System;
using System.ComponentModel;

namespace EditorDotNet.DocumentSize
{
	internal sealed class ResizeByCentimeterViewModel : ResizeViewModel
	{
		private const double CentimetersPerInch = 2.54;

		private double _centimeterWidth;
		private double _centimeterHeight;

		public ResizeByCentimeterViewModel(DocumentSizeVm context, double pixelWidth, double pixelHeight)
			: base(context, pixelWidth, pixelHeight)
		{
			_centimeterWidth = pixelWidth / Context.Dpi * CentimetersPerInch;
			_centimeterHeight = pixelHeight / Context.Dpi * CentimetersPerInch;

			context.PropertyChanged += OnContextPropertyChanged;
		}

		public override void Cleanup()
		{
			Context.PropertyChanged -= OnContextPropertyChanged;
		}

		private double ClampCentimeterValue(double value)
		{
			return Math.Max(DimensionMin, Math.Min(DimensionMax, value));
		}

		public override void UpdatePixelDimensions(double pixelWidth, double pixelHeight)
		{
			_centimeterWidth = pixelWidth / Context.Dpi * CentimetersPerInch;
			_centimeterHeight = pixelHeight / Context.Dpi * CentimetersPerInch;
			base.UpdatePixelDimensions(pixelWidth, pixelHeight);
		}

		private void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "Dpi" || e.PropertyName == "Resample")
			{
				OnPropertyChanged(nameof(DimensionMax));
			}
		}

		protected override double GetWidth()
		{
			// It's really gross, but round to at most two digits after the decimal so the
			// user gets a "truer" representation of what they've put in
			// and can round-trip Centimeters correctly.
			return Math.Round(_centimeterWidth, 2, MidpointRounding.AwayFromZero);
		}

		protected override bool SetWidth(double value)
		{
			value = ClampCentimeterValue(value);

			if (AreEqual(_centimeterWidth, value))
			{
				return false;
			}

			_centimeterWidth = value;

			if (Context.KeepAspectRatio)
			{
				Height = Context.AspectRatio.GetHeightFromWidth(value);
			}

			if (Context.Resample)
			{
				PixelWidth = ClampPixelValue(value / CentimetersPerInch * Context.Dpi);
			}
			else
			{
				Context.Dpi = (int) Math.Round(PixelWidth / (value / CentimetersPerInch), MidpointRounding.AwayFromZero);
			}

			return true;
		}

		protected override double GetHeight()
		{
			// It's really gross, but round to at most two digits after the decimal so the
			// user gets a "truer" representation of what they've put in
			// and can round-trip Centimeters correctly.
			return Math.Round(_centimeterHeight, 2, MidpointRounding.AwayFromZero);
		}

		protected override bool SetHeight(double value)
		{
			value = ClampCentimeterValue(value);

			if (AreEqual(_centimeterHeight, value))
			{
				return false;
			}

			_centimeterHeight = value;

			if (Context.KeepAspectRatio)
			{
				Width = Context.AspectRatio.GetWidthFromHeight(value);
			}

			if (Context.Resample)
			{
				PixelHeight = ClampPixelValue(value / CentimetersPerInch * Context.Dpi);
			}
			else
			{
				Context.Dpi = (int) Math.Round(PixelHeight / (value / CentimetersPerInch), MidpointRounding.AwayFromZero);
			}

			return true;
		}

		public override void UpdateDpi(int oldDpi, int newDpi)
		{
			base.UpdateDpi(oldDpi, newDpi);

			// Only update the canvas size if it needed.
			if (!Context.Resample)
			{
				_centimeterWidth = ClampCentimeterValue(PixelWidth / newDpi * CentimetersPerInch);
				_centimeterHeight = ClampCentimeterValue(PixelHeight / newDpi * CentimetersPerInch);

				OnPropertyChanged(nameof(Width));
				OnPropertyChanged(nameof(Height));
			}
		}

		#region Properties

		public override double DimensionMin
		{
			get { return 0.1; }
		}

		public override double DimensionMax
		{
			get
			{
				// These calculations are to bring measurement is in sync across
				// inches and centimeters
				return (Context.Resample
					? Math.Round(Context.GetPixelMax() / Context.Dpi, 2)
					: Math.Min(PixelWidth, PixelHeight)) * CentimetersPerInch;
			}
		}

		public override string UnitLabel
		{
			get { return "cm"; }
		}

		public override string AllowedCharacterRegex
		{
			// Only allow numbers and one symbol of . or ,
			get { return "^[0-9]?[.]?[,]?$"; }
		}

		#endregion
	}
}
