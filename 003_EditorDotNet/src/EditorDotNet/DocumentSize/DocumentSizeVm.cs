/*
 * View model behind the document size popup. The controller feeds it pixel dimensions, corner
 * radius and size settings. It hands unit-specific editing to a swappable ResizeViewModel and
 * sends resizes back to the controller. Each edit calls NotifyDimensionsChanged, which restarts a
 * one-second timer; the tick sends a preview resize with the final flag false. CommitResizeCommand
 * sends the resize with true and stores the new values as the originals. Closing the popup
 * rebuilds the resize view model from the originals and cancels the preview, so edits that were
 * not committed are dropped.
 */
using System;
using System.Globalization;
using System.Net.Mime;
using System.Windows;
using System.Windows.Threading;
using EditorDotNet.ResizeCanvasDialog;
using EditorDotNet.ToolsManager;
using EditorDotNet.Utils;
using ToolsManager;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Utilities;
using static TechSmith.DependencyInjection.Dependency;
using TechSmith.DependencyInjection;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.DocumentSize
{
	internal sealed class DocumentSizeVm : ViewModelBase, IDocumentSizeInterop
	{
		#region Member Variables

		private readonly IDocumentSizeController _controller;
		private readonly EditorStateManager _editorState;
		private readonly IParentWindowWrapper _parentWindowWrapper;
		private readonly DispatcherTimer _resizeImageTimer;
		private readonly IFeatureSwitch _featureSwitch;

		/// <summary>
		/// The last size and corner radius reported by the controller or committed. They are the
		/// baseline for spotting changes, for the percent view model, and for scaling the corner
		/// radius.
		/// </summary>
		private int _originalWidth;
		private int _originalHeight;
		private int _originalCornerRadius;

		/// <summary>
		/// True only while the preview ResizeImage call runs, so SetDocDimensions and
		/// SetCornerRadius callbacks that arrive during it are ignored and do not overwrite the
		/// originals.
		/// </summary>
		private bool _ignoreDimensionUpdates;

		private ResizeViewModel _resizeVm;
		private bool _docSizePopupIsOpen;
		private bool _dimensionsVisible;
		private bool _keepAspectRatio;
		private int _originalDpi;
		private int _dpi;
		/// <summary>
		/// Upper bound on pixel size. It starts at 25000, and SetDocDimensions raises it when the
		/// document's width or height is larger.
		/// </summary>
		private double _pixelMax = 25000;
		private int _cornerRadius;
		private SizeUnits _units;
		private RelayCommand _commitResizeCommand;
		private RelayCommand _cancelResizeCommand;
		private RelayCommand _imageResizeImageCommand;
		private bool _resample = true;
		private bool _canvasResizeRelativeDimensions;
		private RelayCommand _imageResizeCanvasCommand;

		#endregion

		public DocumentSizeVm(IDocumentSizeController controller, EditorStateManager editorState,
			IParentWindowWrapper parentWindowWrapper, IFeatureSwitch featureSwitch)
		{
			_controller = controller;
			_editorState = editorState;
			_parentWindowWrapper = parentWindowWrapper;
			_featureSwitch = featureSwitch;

			// Create a default resize vm to avoid null reference errors.
			ResizeVm = new ResizeByPixelViewModel(this, 0, 0);

			// Background priority on the creating thread's dispatcher. Because every change
			// restarts the timer, the preview resize runs one second after the last edit in a
			// burst.
			_resizeImageTimer = new DispatcherTimer(DispatcherPriority.Background, Dispatcher.CurrentDispatcher)
			{
				Interval = TimeSpan.FromSeconds(1)
			};

			_resizeImageTimer.Tick += OnResizeImageTimerTick;
		}



		/// <summary>
		/// Stopping first resets the countdown; calling Start alone on a running timer would keep
		/// the earlier deadline.
		/// </summary>
		private void StartResizeTimer()
		{
			// Stop before restarting -- smooths updates
			_resizeImageTimer.Stop();
			_resizeImageTimer.Start();
		}

		/// <summary>
		/// Stops the timer first so each burst of edits produces a single tick.
		/// </summary>
		private void OnResizeImageTimerTick(object sender, EventArgs eventArgs)
		{
			_resizeImageTimer.Stop();

			var widthInPixels = ResizeVm.GetPixelWidth();
			var heightInPixels = ResizeVm.GetPixelHeight();

			// Scales the corner radius by the width ratio. For example, original width 200 with
			// radius 10 and new width 300 gives round(1.5 * 10) = 15.
			CornerRadius = (int) Math.Round(Math.Abs(widthInPixels / (double) _originalWidth) * _originalCornerRadius);

			// A change that leaves the pixel size equal to the originals, such as a DPI change
			// without resampling, sends no preview.
			if (widthInPixels != _originalWidth || heightInPixels != _originalHeight)
			{
				// The flag is set around the call so that dimension callbacks raised while the
				// resize runs do not reset the originals or the resize view model.
				_ignoreDimensionUpdates = true;
				// TSS-40552 - preview resize no longer needs to create problems with aspect ratio
				_controller.ResizeImage(widthInPixels, heightInPixels, CornerRadius, Dpi, false);
				_ignoreDimensionUpdates = false;
			}
		}

		public void HideDimensions()
		{
			DimensionsVisible = false;
		}

		public void SetDocDimensions(int width, int height)
		{
			if (_ignoreDimensionUpdates)
			{
				return;
			}

			// If dpi isn't set yet fetch updated size from Model.
			// This is needed because if the image is inserted into an MFC table column
			// the dpi doesn't get known properly until the the thumbnail is activated
			// because the Model is not fully initialized with the column width data until then.
			if (_dpi == 0)
			{
				_controller.GetUpdatedSizeParameters();
			}

			DimensionsVisible = true;

			// Every reported size becomes the new baseline, along with a fresh aspect ratio. As an
			// example, width 30000 and height 20000 give _pixelMax = max(20000, max(30000, 25000))
			// = 30000.
			_originalWidth = width;
			_originalHeight = height;
			AspectRatio = new AspectRatioLogic(width, height);
			_pixelMax = Math.Max(height, Math.Max(width, 25000));
			ResizeVm.UpdatePixelDimensions(width, height);
			NotifyDimensionsChanged();
		}

		public void SetCornerRadius(int cornerRadius)
		{
			if (_ignoreDimensionUpdates)
			{
				return;
			}

			_originalCornerRadius = cornerRadius;
			CornerRadius = cornerRadius;
			NotifyDimensionsChanged();
		}

		#region Resize View Models

		/// <summary>
		/// Replaces ResizeVm with the variant for the current Units, seeded either with the
		/// originals or with the current pixel size. The ResizeVm setter cleans up the old
		/// instance. Only the percent variant also gets the originals as its 100% reference.
		/// </summary>
		private void SetResizeViewModel(bool resetToOriginal)
		{
			// Preserve the existing dimensions when the units change.
			int pixelWidth = resetToOriginal ? _originalWidth : ResizeVm.GetPixelWidth();
			int pixelHeight = resetToOriginal ? _originalHeight : ResizeVm.GetPixelHeight();

			switch (Units)
			{
				case SizeUnits.Inches:
					ResizeVm = new ResizeByInchViewModel(this, pixelWidth, pixelHeight);
					break;
				case SizeUnits.Centimeters:
					ResizeVm = new ResizeByCentimeterViewModel(this, pixelWidth, pixelHeight);
					break;
				case SizeUnits.Percent:
					ResizeVm = new ResizeByPercentViewModel(this, pixelWidth, pixelHeight, _originalWidth, _originalHeight);
					break;
				default:
					ResizeVm = new ResizeByPixelViewModel(this, pixelWidth, pixelHeight);
					break;
			}
		}

		#endregion

		/// <summary>
		/// Writes the fields directly instead of through the property setters, so it triggers no
		/// HandleResamplingChange, no UpdateDpi and no timer restart. It also sets _originalDpi
		/// equal to the DPI, so a commit detects only later DPI edits.
		/// </summary>
		public void UpdateSizeParameters(SizeUnits sizeUnits, int dpi, bool bKeepAspectRatio,
			bool bResample)
		{
			_units = sizeUnits;
			_dpi = _originalDpi = dpi;
			_keepAspectRatio = bKeepAspectRatio;
			_resample = bResample;

			SetResizeViewModel(false);

			OnPropertyChanged(nameof(Dpi));
			// Refresh all bindings
			OnPropertyChanged(null);
		}

		#region Properties

		public ResizeViewModel ResizeVm
		{
			get { return _resizeVm; }
			// Cleanup runs only when the value really changed and there was a previous instance.
			// For the centimeter variant, Cleanup unhooks its PropertyChanged handler from this
			// object.
			set
			{
				var oldValue = _resizeVm;

				if (SetProperty(ref _resizeVm, value) && oldValue != null)
				{
					oldValue.Cleanup();
				}
			}
		}

		/// <summary>
		/// Opening while the crop tool is active switches to vector selection. Closing discards
		/// edits by rebuilding from the originals and cancelling the preview. Either way the
		/// controller is asked for fresh size parameters before the new state is stored and
		/// announced.
		/// </summary>
		public bool DocSizePopupIsOpen
		{
			get { return _docSizePopupIsOpen; }
			set
			{
				if (_docSizePopupIsOpen == value)
				{
					return;
				}

				if (value)
				{
					IToolSwitcher toolSwitcher = Dependency.DependencyContainer.Resolve<IToolSwitcher>();
					if (toolSwitcher.CurrentToolMode == ToolMode.Crop)
					{
						toolSwitcher.SwitchToToolMode(ToolMode.VectorSelection, true, true);
					}
				}
				else
				{
					SetResizeViewModel(resetToOriginal: true);
					_controller.CancelResize();
				}

				_controller.GetUpdatedSizeParameters();

				_docSizePopupIsOpen = value;
				OnPropertyChanged();
			}
		}

		public bool DimensionsVisible
		{
			get { return _dimensionsVisible; }
			set { SetProperty(ref _dimensionsVisible, value); }
		}

		/// <summary>
		/// Replaced in SetDocDimensions with the reported size, and in KeepAspectRatio when the
		/// lock is turned on.
		/// </summary>
		public AspectRatioLogic AspectRatio { get; private set; }

		public bool KeepAspectRatio
		{
			get { return _keepAspectRatio; }
			set
			{
				// Turning the lock on captures the ratio of the current pixel size, not the
				// originals, so the shape the user has already set is kept.
				if (SetProperty(ref _keepAspectRatio, value) && value)
				{
					AspectRatio = new AspectRatioLogic(ResizeVm.GetPixelWidth(), ResizeVm.GetPixelHeight());
				}
			}
		}

		public bool Resample
		{
			get { return _resample; }
			set
			{
				// HandleResamplingChange may switch Units and force KeepAspectRatio on before the
				// display and timer are refreshed.
				if (SetProperty(ref _resample, value))
				{
					HandleResamplingChange(Resample);
					NotifyDimensionsChanged();
				}
			}
		}

		public int Dpi
		{
			get { return _dpi; }
			set
			{
				// The old DPI is passed along so the resize view model can recompute its physical
				// sizes.
				int oldDpi = _dpi;

				if (SetProperty(ref _dpi, value))
				{
					ResizeVm.UpdateDpi(oldDpi, _dpi);
				}
			}
		}

		public int CornerRadius
		{
			get { return _cornerRadius; }
			set
			{
				SetProperty(ref _cornerRadius, value);
				// DocDimensionsWithCorner is raised even when SetProperty reports no change.
				OnPropertyChanged(nameof(DocDimensionsWithCorner));
			}
		}

		/// <summary>
		/// Pixels are shown in video view or percent mode. Otherwise the unit values are shown with
		/// their label, for example "10.5 x 7cm".
		/// </summary>
		public string DocDimensions => _editorState.IsVideoView || Units == SizeUnits.Percent
			? string.Format("{0} x {1}px", ResizeVm.GetPixelWidth(), ResizeVm.GetPixelHeight())
			: string.Format("{0} x {1}{2}", ResizeVm.Width, ResizeVm.Height, ResizeVm.UnitLabel);

		public string DocDimensionsWithCorner => CornerRadius > 0 && !_editorState.IsVideoView
			? $"{DocDimensions} R: {CornerRadius}px"
			: DocDimensions;

		/// <summary>
		/// Every call restarts the preview timer, including those from SetDocDimensions and
		/// SetCornerRadius. The tick then skips the resize when the size still equals the
		/// originals.
		/// </summary>
		public void NotifyDimensionsChanged()
		{
			OnPropertyChanged(nameof(DpiMax));
			OnPropertyChanged(nameof(DocDimensions));
			OnPropertyChanged(nameof(CornerRadius));
			OnPropertyChanged(nameof(DocDimensionsWithCorner));
			StartResizeTimer();
		}

		/// <summary>
		/// With resampling on, this is the largest DPI that keeps the longer side within _pixelMax.
		/// For example, 3000x2000 px at 300 dpi is 10 x 6.67 in, so 25000 / 10 = 2500. With
		/// resampling off there is no bound.
		/// </summary>
		public int DpiMax
		{
			get
			{
				if (Resample)
				{
					double widthInInches = ResizeVm.GetPixelWidth() / (double) _dpi;
					double heightInInches = ResizeVm.GetPixelHeight() / (double) _dpi;

					return (int) Math.Round(_pixelMax / Math.Max(widthInInches, heightInInches));
				}

				return int.MaxValue;
			}
		}

		public double GetPixelMax()
		{
			return _pixelMax;
		}

		public SizeUnits Units
		{
			get { return _units; }
			// A real change rebuilds the resize view model while keeping the current pixel size,
			// then refreshes the display and restarts the timer.
			set
			{
				if (value == _units)
				{
					return;
				}

				_units = value;
				OnPropertyChanged();

				SetResizeViewModel(false);
				NotifyDimensionsChanged();
			}
		}
		#endregion

		/// <summary>
		/// When resampling is turned off, pixel and percent units change to a physical unit: inches
		/// when the UI culture is en-US, centimetres otherwise. The aspect ratio lock is then
		/// forced on.
		/// </summary>
		internal void HandleResamplingChange(bool isResamplingEnabled)
		{
			if (!isResamplingEnabled)
			{
				// If Units is not inch or centimeter, set to inch or centimeter based on locale
				if (Units == SizeUnits.Percent || Units == SizeUnits.Pixels)
				{
					Units = CultureInfo.CurrentUICulture.TextInfo.CultureName == "en-US"
						? SizeUnits.Inches
						: SizeUnits.Centimeters;
				}

				// Turn on AR if Resample is unchecked
				KeepAspectRatio = true;
			}
		}
		
		#region Commands

		/// <summary>
		/// Resizes only if the controller allows it and the DPI or pixel size differs from the
		/// originals. The originals are updated before the final ResizeImage call. The settings are
		/// committed and the popup closed in every case, and closing rebuilds from the updated
		/// originals.
		/// </summary>
		public RelayCommand CommitResizeCommand => _commitResizeCommand ??
		                                           (_commitResizeCommand = new RelayCommand(() =>
			                                           {
				                                           var widthInPixels = ResizeVm.GetPixelWidth();
				                                           var heightInPixels = ResizeVm.GetPixelHeight();

				                                           CornerRadius = (int) Math.Round(Math.Abs(widthInPixels / (double) _originalWidth) * _originalCornerRadius);

				                                           if (_controller.CanResize())
				                                           {
					                                           if (_originalDpi != _dpi ||
						                                           _originalWidth != widthInPixels ||
						                                           _originalHeight != heightInPixels)
					                                           {
						                                           _originalDpi = _dpi;
						                                           _originalWidth = widthInPixels;
						                                           _originalHeight = heightInPixels;
						                                           _originalCornerRadius = CornerRadius;
						                                           _controller.ResizeImage(widthInPixels, heightInPixels,
						                                                                   CornerRadius, Dpi, true);
					                                           }
				                                           }

				                                           _controller.CommitResizeSettings(Units, KeepAspectRatio, Resample);
				                                           DocSizePopupIsOpen = false;
			                                           }));

		/// <summary>
		/// Closing through the DocSizePopupIsOpen setter runs its rebuild-and-cancel path.
		/// </summary>
		public RelayCommand CancelResizeCommand => _cancelResizeCommand ??
		                                           (_cancelResizeCommand = new RelayCommand(() =>
		                                                                                    {
			                                                                                    DocSizePopupIsOpen = false;
		                                                                                    }));

		/// <summary>
		/// Enabled only while the editor is in image view.
		/// </summary>
		public RelayCommand ImageResizeImageCommand => _imageResizeImageCommand ??
		                                               (_imageResizeImageCommand = new RelayCommand(() =>
			                                               {
				                                               DocSizePopupIsOpen = true;
			                                               }, () => _editorState.IsImageView));

		/// <summary>
		/// Opens a modal dialog seeded with the current pixel size and pixel limit. The
		/// relative-dimensions choice is kept for the next opening even when the dialog is
		/// cancelled. ResizeCanvas runs only when the dialog returns true.
		/// </summary>
		public RelayCommand ImageResizeCanvasCommand => _imageResizeCanvasCommand ??
		                                                (_imageResizeCanvasCommand = new RelayCommand(() =>
			                                                {
				                                                var resizeCanvasDialog = new ResizeCanvasDialog.ResizeCanvasDialog();
				                                                var resizeCanvasVm = new ResizeCanvasVm
				                                                {
					                                                UseRelativeDimensions = _canvasResizeRelativeDimensions
				                                                };
				                                                resizeCanvasDialog.DataContext = resizeCanvasVm;

				                                                resizeCanvasVm.Width = resizeCanvasVm.NewWidth = ResizeVm.GetPixelWidth();
				                                                resizeCanvasVm.Height = resizeCanvasVm.NewHeight = ResizeVm.GetPixelHeight();
				                                                resizeCanvasVm.PixelMax = _pixelMax;

				                                                var result = resizeCanvasDialog.ShowDialog(_parentWindowWrapper.Handle);
				                                                _canvasResizeRelativeDimensions = resizeCanvasVm.UseRelativeDimensions;

				                                                if (result.HasValue && result.Value)
				                                                {
																	_controller.ResizeCanvas(resizeCanvasVm.NewWidth, resizeCanvasVm.NewHeight
					                                                                         , resizeCanvasVm.ImagePosition);
				                                                }
			                                                }, () => _editorState.IsImageView));
		#endregion
	}
}
