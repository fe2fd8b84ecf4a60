/*
 * Holds the settings for the GIF creation dialog: optimize type, scale unit, frame rate, output
 * size and optimization toggles, all raised as property changes for binding. Output size can be
 * set in pixels or as percentages of the original size; the percent properties only convert to and
 * from the pixel fields. When the aspect ratio is locked, changing one side writes the other side
 * from a ratio captured when the lock was turned on. After each size change, the create button is
 * enabled only if both sides are within the current unit's limits.
 */
using System;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.CreateGifDialog
{
	public class CreateGifDialogVm : ViewModelBase
	{
		#region Constants

		/// <summary>
		/// These are the limits the size setters check before enabling the create button. Pixel
		/// limits apply in pixel mode and percent limits in percent mode.
		/// </summary>
		public static readonly double MinWidthPixels = 64.0;
		public static readonly double MaxWidthPixels = 1920.0;
		public static readonly double MinWidthPercent = 10.0;
		public static readonly double MaxWidthPercent = 400.0;

		public static readonly double MinHeightPixels = 64.0;
		public static readonly double MaxHeightPixels = 1080.0;
		public static readonly double MinHeightPercent = 10.0;
		public static readonly double MaxHeightPercent = 400.0;

		#endregion

		#region Fields

		private GifOptimizeType _gifType;
		private GifScaleUnitType _scaleUnitType;
		private int _frameRate;

		private double _newWidth;
		private double _newHeight;

		private bool _enableDithering;
		private bool _fadeToBlack;
		private bool _loopingEnabled;
		private bool _keepAspectRatio;

		private bool _createBtnEnabled = true;
		private double _currAspectRatio;

		#endregion

		#region Commands

		private RelayCommand _showGifHelpCommand;

		#endregion

		#region Properties

		public ICreateGifDialogController Controller { get; set; }

		#region Gif Optimize Type
		public GifOptimizeType GifType
		{
			get { return _gifType; }
			set { SetProperty(ref _gifType, value); }
		}

		public GifScaleUnitType ScaleUnitType
		{
			get { return _scaleUnitType; }
			set { SetProperty(ref _scaleUnitType, value); }	
		}

		public int FrameRate
		{
			get { return _frameRate; }
			set { SetProperty(ref _frameRate, value); }
		}

		#endregion

		#region Gif Scale

		public double OrigWidth { get; set; }

		public double NewWidth
		{
			get { return _newWidth; }
			set
			{
				if (SetProperty(ref _newWidth, value))
				{
					if (KeepAspectRatio)
					{
						// Writes the field rather than the property, so the height setter does not
						// run and recompute the width. For example, with a captured ratio of 2, a
						// width of 500 gives a height of 250.
						_newHeight = Math.Floor(NewWidth / _currAspectRatio);
						OnPropertyChanged(nameof(NewHeight));
					}
					// Both percentages are re-announced because the locked ratio may have changed
					// the other side. For example, 2000 by 1000 pixels in pixel mode disables the
					// button because the width exceeds 1920.
					OnPropertyChanged(nameof(PercentWidth));
					OnPropertyChanged(nameof(PercentHeight));
					// Need to enable/disable the create button when going back an forth between pixel and percent.
					if(ScaleUnitType == GifScaleUnitType.Percent)
						CreateBtnEnabled = PercentHeight <= MaxHeightPercent && PercentWidth <= MaxWidthPercent
													&& PercentHeight >= MinHeightPercent && PercentWidth >= MinWidthPercent;
					else
						CreateBtnEnabled = _newHeight <= MaxHeightPixels && _newWidth <= MaxWidthPixels
													&& _newHeight >= MinHeightPixels && _newWidth >= MinWidthPixels;
				}
			}
		}

		public double PercentWidth
		{
			// For example, an original width of 800 and a new width of 400 reads as 50. Setting 50
			// writes 400 back through NewWidth, so the ratio lock and the button check still run.
			get { return ((_newWidth/OrigWidth)*100); }
			set { NewWidth = value/100*OrigWidth; }
		}

		public double OrigHeight { get; set; }

		public double NewHeight
		{
			get { return _newHeight; }
			set
			{
				if (SetProperty(ref _newHeight, value))
				{
					if (KeepAspectRatio)
					{
						// Mirrors the width case: the width is the height times the captured
						// ratio, floored, and written to the field directly.
						_newWidth = Math.Floor(NewHeight * _currAspectRatio);
						OnPropertyChanged(nameof(NewWidth));
					}
					OnPropertyChanged(nameof(PercentWidth));
					OnPropertyChanged(nameof(PercentHeight));
					// Need to enable/disable the create button when going back an forth between pixel and percent.
					if(ScaleUnitType == GifScaleUnitType.Percent)
						CreateBtnEnabled = PercentHeight <= MaxHeightPercent && PercentWidth <= MaxWidthPercent
													&& PercentHeight >= MinHeightPercent && PercentWidth >= MinWidthPercent;
					else
						CreateBtnEnabled = _newHeight <= MaxHeightPixels && _newWidth <= MaxWidthPixels
													&& _newHeight >= MinHeightPixels && _newWidth >= MinWidthPixels;
				}
			}
		}

		public double PercentHeight
		{
			get { return ((_newHeight / OrigHeight) * 100); }
			set { NewHeight = value / 100 * OrigHeight; }
		}

		#endregion

		#region Optimizations

		public bool DitheringEnabled
		{
			get { return _enableDithering; }
			set { SetProperty(ref _enableDithering, value); }
		}

		public bool FadeToBlackEnabled
		{
			get { return _fadeToBlack; }
			set { SetProperty(ref _fadeToBlack, value); }
		}

		public bool LoopingEnabled
		{
			get { return _loopingEnabled; }
			set { SetProperty(ref _loopingEnabled, value); }
		}


		public bool KeepAspectRatio
		{
			get { return _keepAspectRatio; }
			set
			{
				if (SetProperty(ref _keepAspectRatio, value) && _keepAspectRatio)
				{
					// The ratio is captured only when the lock turns on, from the current size.
					// Later size changes keep using that snapshot until the lock is toggled again.
					_currAspectRatio = NewWidth / NewHeight;
				}
			}
		}

		#endregion

		public bool CreateBtnEnabled
		{
			get { return _createBtnEnabled; }
			set { SetProperty(ref _createBtnEnabled, value); }
		}

		#endregion

		#region CommandProperties

		public RelayCommand ShowGifHelpCommand
		{
			get { return _showGifHelpCommand ?? (_showGifHelpCommand = new RelayCommand(HelpGif)); }
		}

		#endregion

		#region	Private Methods

		private void HelpGif()
		{
			// Does nothing when no controller has been assigned.
			Controller?.HelpGif();
		}

		#endregion
	}
}
