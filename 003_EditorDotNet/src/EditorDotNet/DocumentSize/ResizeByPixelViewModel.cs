/*
 * Shows the document size directly in pixels. Input is clamped between 1 and the context's pixel
 * maximum and stored as given, and the displayed values are those pixels rounded to whole numbers.
 */
using System;

namespace EditorDotNet.DocumentSize
{
	internal sealed class ResizeByPixelViewModel : ResizeViewModel
	{
		public ResizeByPixelViewModel(DocumentSizeVm context, double pixelWidth, double pixelHeight)
			: base(context, pixelWidth, pixelHeight)
		{
		}

		#region Properties

		public override double DimensionMin => 1;

		public override double DimensionMax => Context.GetPixelMax();

		public override string UnitLabel => "px";

		public override string AllowedCharacterRegex => @"^[0-9]?$";

		#endregion

		#region	Overrides

		protected override double GetWidth()
		{
			return Math.Round(PixelWidth);
		}

		protected override bool SetWidth(double value)
		{
			value = ClampPixelValue(value);

			// Compared exactly rather than with the base tolerance, so any change left after
			// clamping triggers notification.
			if (PixelWidth == value) return false;

			PixelWidth = value;

			if (Context.KeepAspectRatio)
			{
				// The paired Height assignment goes through the base setter, which applies its own
				// clamp and guards against re-entry.
				Height = Context.AspectRatio.GetHeightFromWidth(PixelWidth);
			}

			return true;
		}

		protected override double GetHeight()
		{
			return Math.Round(PixelHeight);
		}

		protected override bool SetHeight(double value)
		{
			value = ClampPixelValue(value);

			if (PixelHeight == value) return false;

			PixelHeight = value;

			if (Context.KeepAspectRatio)
			{
				Width = Context.AspectRatio.GetWidthFromHeight(PixelHeight);
			}

			return true;
		}

		#endregion
	}
}
