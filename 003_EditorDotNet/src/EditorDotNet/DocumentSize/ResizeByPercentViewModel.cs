/*
 * Shows the document size as a percentage of a reference size, storing the result as pixels in the
 * base class. Percent input is turned into pixels against the reference, clamped, and read back as
 * a whole percent. UpdatePixelDimensions makes the given size the new reference, so that size then
 * reads as 100%.
 */
using System;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.DocumentSize
{
	internal sealed class ResizeByPercentViewModel : ResizeViewModel
	{
		private double _originalWidth;
		private double _originalHeight;

		public ResizeByPercentViewModel(DocumentSizeVm context, double pixelWidth, double pixelHeight, double originalWidth, double originalHeight) 
			: base(context, pixelWidth, pixelHeight)
		{
			_originalWidth = originalWidth;
			_originalHeight = originalHeight;
		}

		#region Properties

		public override double DimensionMin => 1;

		/// <summary>
		/// The limit is the pixel maximum as a percentage of the larger reference side, so neither
		/// side can exceed that maximum.
		/// </summary>
		public override double DimensionMax => Math.Round(Context.GetPixelMax() / Math.Max(_originalHeight, _originalWidth) * 100, MidpointRounding.AwayFromZero);

		public override string UnitLabel => "%";

		public override string AllowedCharacterRegex => @"^[0-9]?$";

		#endregion

		#region Overrides

		public override void UpdatePixelDimensions(double pixelWidth, double pixelHeight)
		{
			_originalWidth = pixelWidth;
			_originalHeight = pixelHeight;
			base.UpdatePixelDimensions(pixelWidth, pixelHeight);
		}

		protected override double GetWidth()
		{
			return Math.Round(PixelWidth / _originalWidth * 100, MidpointRounding.AwayFromZero);
		}

		protected override bool SetWidth(double value)
		{
			// For example, a reference width of 200 at 150% gives 300 pixels, which reads back as
			// round(300 / 200 * 100) = 150.
			double pixelWidth = ClampPixelValue(_originalWidth * (value / 100));

			if (AreEqual(PixelWidth, pixelWidth)) return false;

			PixelWidth = pixelWidth;

			if (Context.KeepAspectRatio)
			{
				// Both sides share one percentage. Setting Height calls back into Width, and the
				// base class ignores that call because its width-in-progress flag is set.
				Height = value;
			}

			return true;
		}

		protected override double GetHeight()
		{
			return Math.Round(PixelHeight / _originalHeight * 100, MidpointRounding.AwayFromZero);
		}

		protected override bool SetHeight(double value)
		{
			double pixelHeight = ClampPixelValue(_originalHeight * (value / 100));

			if (AreEqual(PixelHeight, pixelHeight)) return false;

			PixelHeight = pixelHeight;

			if (Context.KeepAspectRatio)
			{
				Width = value;
			}

			return true;
		}

		#endregion
	}
}
