using System;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.DocumentSize
{
	/// <summary>
	/// Base for the unit-specific resize views. Pixel sizes are the shared state, and each subclass
	/// maps its unit to and from them. Context.NotifyDimensionsChanged runs only when a setter
	/// reports a real change.
	/// </summary>
	internal abstract class ResizeViewModel : ViewModelBase
	{
		#region Fields

		protected readonly DocumentSizeVm Context;
		protected double PixelWidth;
		protected double PixelHeight;

		private bool _settingWidth;
		private bool _settingHeight;

		#endregion

		protected ResizeViewModel(DocumentSizeVm context, double pixelWidth, double pixelHeight)
		{
			Context = context;
			PixelWidth = pixelWidth;
			PixelHeight = pixelHeight;
		}

		#region Properties

		public virtual void Cleanup()
		{
		}

		public virtual void UpdatePixelDimensions(double pixelWidth, double pixelHeight)
		{
			PixelWidth = pixelWidth;
			PixelHeight = pixelHeight;
			OnPropertyChanged(nameof(Width));
			OnPropertyChanged(nameof(Height));
			// DimensionMax is raised as well, because the percent maximum depends on the reference
			// size.
			OnPropertyChanged(nameof(DimensionMax));
		}

		// converting comparing out PixelWidth and PixelHeight which are doubles to ints will produce results that cause our hit tests to miss.
		// We can, and probably should be just comparing the double discounting any .5 rounding issues.  That will produce less risk.
		protected static bool AreEqual(double first, double second) => Math.Abs(first - second) < 0.005;

		/// <summary>
		/// Pixel sizes are kept within 1..Context.GetPixelMax(). Zero or negative input becomes 1.
		/// </summary>
		protected double ClampPixelValue(double value)
		{
			return Math.Max(1, Math.Min(Context.GetPixelMax(), value));
		}

		// Using round for the case where we allow sub-pixel dpi calculations, but pixels must be some discrete value.
		// Whether we want to round-up or down by half pixels is a debate.  Ideally we should figure out the coverage of the pixel to figure that out.
		// e.g. 150% of 100 pixels could be from 149.51 to 150.49, making 150.
		//      the pixel width could be 99 or may more likely 100.    Rounding assumes most pixels cover half of their real estate.   
		public virtual int GetPixelWidth()
		{
			return (int) Math.Round(PixelWidth);
		}

		// Using round for the case where we allow sub-pixel dpi calculations, but pixels must be some discrete value.
		// Whether we want to round-up or down by half pixels is a debate.  Ideally we should figure out the coverage of the pixel to figure that out.
		// e.g. 150% of 100 pixels could be from 149.51 to 150.49, making 150.
		//      the pixel width could be 99 or may more likely 100.    Rounding assumes most pixels cover half of their real estate.   
		public virtual int GetPixelHeight()
		{
			return (int) Math.Round(PixelHeight);
		}

		/// <summary>
		/// Only with resampling: the inch size is kept and the pixel count scales with DPI. For
		/// example, 600 px at 100 dpi becomes about 900 px at 150 dpi.
		/// </summary>
		public virtual void UpdateDpi(int oldDpi, int newDpi)
		{
			if (!Context.Resample) return;

			double inchWidth = PixelWidth / oldDpi;
			double inchHeight = PixelHeight / oldDpi;
			PixelWidth = ClampPixelValue(newDpi * inchWidth + 0.5);
			PixelHeight = ClampPixelValue(newDpi * inchHeight + 0.5);
			OnPropertyChanged(nameof(Width));
			OnPropertyChanged(nameof(Height));
		}

		public double Width
		{
			get => GetWidth();
			set
			{
				// Re-entrancy guard. With the aspect ratio locked, SetWidth sets Height, and that
				// path sets Width again. This flag makes the inner write return at once.
				if (_settingWidth) return;
				_settingWidth = true;
				if (SetWidth(value))
				{
					OnPropertyChanged();
					Context.NotifyDimensionsChanged();
					
				}
				_settingWidth = false;
			}
		}

		protected abstract double GetWidth();

		protected abstract bool SetWidth(double value);

		public double Height
		{
			get => GetHeight();
			set
			{
				// Same guard as Width, for the height-to-width echo.
				if (_settingHeight) return;
				_settingHeight = true;
				if (SetHeight(value))
				{
					OnPropertyChanged();
					Context.NotifyDimensionsChanged();
				}
				_settingHeight = false;
			}
		}

		protected abstract double GetHeight();

		protected abstract bool SetHeight(double value);

		public abstract double DimensionMin { get; }

		public abstract double DimensionMax { get; }

		public abstract string UnitLabel { get; }

		public abstract string AllowedCharacterRegex { get; }

		#endregion

	}
}
