/*
 * Holds the data one video in the combine tray binds to: path, name, dates, size, duration, frame
 * size, tooltip and thumbnail. One constructor reads shell properties from the file on disk, and
 * the other copies the values from a LibraryItemViewModel. Both replace the duration with the
 * controller's value when the video has cuts, and substitute 1920x1080 when the frame size is
 * missing. A missing frame size marks the thumbnail as failed. The thumbnail starts as a loading
 * image until InitializeThumbnailAsync is awaited. ThumbnailDimensions and ToolTip are computed on
 * first read and stored.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media.Imaging;
using EditorDotNet.Thumbnail;
using Library.UI;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;
using SnagitCommonDotNet;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.ViewModel;
#nullable enable
namespace EditorDotNet.CombineVideos.ViewModels
{
	/// <summary>
	/// View model for each VideoItem in the combine videos dialog tray.
	/// </summary>
	internal sealed class VideoItemViewModel : ViewModelBase
	{
		/// <summary>
		/// Longest side in pixels for both the computed thumbnail size and the thumbnail load
		/// request.
		/// </summary>
		private const int _maxThumbnailSize = 200;

		private readonly IThumbnailHelper _thumbnailHelper;
		private readonly ICombineVideosController _combineVideosController;

		/// <summary>
		/// Set when the frame size was unknown; makes InitializeThumbnailAsync show the broken
		/// thumbnail instead of the loaded one.
		/// </summary>
		private bool _errorLoadingThumbnail;
		private bool _isSelected;
		private int _selectionIndex;
		private long _dateCreated;
		private BitmapSource _thumbnail;
		private Size _thumbnailDimensions;
		private Size _dimensions;
		private string _toolTip;
		
		#region Properties

		public string FileName { get; set; }
		public string FilePath { get; set; }
		public long DateModified { get; set; }
		public long Size { get; set; }
		public TimeSpan Duration { get; set; }

		public bool IsSelected
		{
			get => _isSelected;
			set => SetProperty(ref _isSelected, value);
		}

		public int SelectionIndex
		{
			get => _selectionIndex;
			set => SetProperty(ref _selectionIndex, value);
		}

		public long DateCreated
		{
			get => _dateCreated;
			set => SetProperty(ref _dateCreated, value);
		}

		public BitmapSource Thumbnail
		{
			get => _thumbnail;
			set => SetProperty(ref _thumbnail, value);
		}

		public Size ThumbnailDimensions
		{
			get
			{
				// Computes the size on first read and stores it straight in the backing field
				// without raising a change notification. If the frame size is still 0x0, the
				// result stays zero and is computed again on the next read.
				if (_thumbnailDimensions.Width == 0 || _thumbnailDimensions.Height == 0)
				{
					var maxDimension = Math.Max(Dimensions.Width, Dimensions.Height);

					if (maxDimension > 0)
					{
						// Example: 1920x1080 gives a scale of 200/1920, so the width is 200 and
						// the height is 1080 × 200/1920 = 112.5; a square frame gives 200x200.
						var scaleFactor = _maxThumbnailSize / maxDimension;
						_thumbnailDimensions.Width = Dimensions.Width >= Dimensions.Height ? _maxThumbnailSize : Dimensions.Width * scaleFactor;
						_thumbnailDimensions.Height = Dimensions.Height >= Dimensions.Width ? _maxThumbnailSize : Dimensions.Height * scaleFactor;
					}
				}

				return _thumbnailDimensions;
			}
			set => SetProperty(ref _thumbnailDimensions, value);
		}

		public Size Dimensions
		{
			get => _dimensions;
			set => SetProperty(ref _dimensions, value);
		}

		public string ToolTip
		{
			get
			{
				// An empty or null value is rebuilt from GetToolTip, so setting an empty string
				// forces a rebuild on the next read.
				if (string.IsNullOrEmpty(_toolTip))
				{
					_toolTip = GetToolTip();
				}
				return _toolTip;
			}
			set => SetProperty(ref _toolTip, value);
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Creates a new VideoItemViewModel.
		/// </summary>
		/// <param name="filePath">File path from disk.</param>
		/// <param name="thumbnailHelper">Handles the asynchronous loading of thumbnail images.</param>
		/// <param name="combineVideosController">Combine Videos controller</param>
		public VideoItemViewModel(string filePath, IThumbnailHelper thumbnailHelper, ICombineVideosController combineVideosController)
		{
			_combineVideosController = combineVideosController;
			_thumbnailHelper = thumbnailHelper;
			FileName = Path.GetFileNameWithoutExtension(filePath);
			FilePath = filePath;
			Thumbnail = thumbnailHelper.GetLoadingThumbnail();

			// For a path that does not exist, every metadata value keeps its default, including a
			// 0x0 frame size, and the thumbnail is not marked as failed.
			if (File.Exists(filePath))
			{
				// Each property is looked up by its canonical name, ignoring case; a property that
				// is missing or of another type falls back to zero or DateTime.MinValue.
				using (var properties = new Microsoft.WindowsAPICodePack.Shell.PropertySystem.ShellPropertyCollection(filePath))
				{
					var durationProperty = properties.FirstOrDefault(p =>
							p.CanonicalName.Equals("SYSTEM.MEDIA.DURATION", StringComparison.OrdinalIgnoreCase));

					var creationProperty = properties.FirstOrDefault(p =>
							p.CanonicalName.Equals("SYSTEM.DATECREATED", StringComparison.OrdinalIgnoreCase));

					var modifiedProperty = properties.FirstOrDefault(p =>
							p.CanonicalName.Equals("SYSTEM.DATEMODIFIED", StringComparison.OrdinalIgnoreCase));

					var frameWidthProperty = properties.FirstOrDefault(p =>
							p.CanonicalName.Equals("SYSTEM.VIDEO.FRAMEWIDTH", StringComparison.OrdinalIgnoreCase));

					var frameHeightProperty = properties.FirstOrDefault(p =>
							p.CanonicalName.Equals("SYSTEM.VIDEO.FRAMEHEIGHT", StringComparison.OrdinalIgnoreCase));

					var sizeProperty = properties.FirstOrDefault(p =>
							p.CanonicalName.Equals("SYSTEM.SIZE", StringComparison.OrdinalIgnoreCase));

					var duration = durationProperty?.ValueAsObject as ulong?;
					// The raw duration value is used directly as a tick count.
					Duration = TimeSpan.FromTicks((long)(duration ?? 0));

					var creationTime = creationProperty?.ValueAsObject as DateTime?;
					DateCreated = (creationTime ?? DateTime.MinValue).ToFileTimeSafe();

					var modificationTime = modifiedProperty?.ValueAsObject as DateTime?;
					DateModified = (modificationTime ?? DateTime.MinValue).ToFileTimeSafe();

					var frameWidth = frameWidthProperty?.ValueAsObject as uint?;
					var frameHeight = frameHeightProperty?.ValueAsObject as uint?;

					Dimensions = new Size(frameWidth ?? 0, frameHeight ?? 0);

					var size = sizeProperty?.ValueAsObject as ulong?;
					Size = (long)(size ?? 0);
				}

				// check if video has cuts
				if (combineVideosController.VideoHasCuts(filePath))
				{
					// The controller returns the duration in seconds, and it replaces the value
					// read from the file.
					Duration = TimeSpan.FromSeconds(combineVideosController.GetUpdateVideoDuration(filePath));
				}

				if (Dimensions.Width < 1.0 ||
					Dimensions.Height < 1.0)
				{
					_errorLoadingThumbnail = true;
					// A width or height below one pixel triggers the 1920x1080 fallback, so
					// thumbnail sizing still gets a 16:9 shape.
					Dimensions = new Size(1920.0, 1080.0);
				}
			}
		}

		/// <summary>
		/// Creates a new VideoItemViewModel.
		/// </summary>
		/// <param name="item">library item</param>
		/// <param name="thumbnailHelper">Handles the asynchronous loading of thumbnail images.</param>
		/// <param name="combineVideosController">Combine Videos controller</param>
		public VideoItemViewModel(LibraryItemViewModel item, IThumbnailHelper thumbnailHelper, ICombineVideosController combineVideosController)
		{
			_thumbnailHelper = thumbnailHelper;
			_combineVideosController = combineVideosController;
			FileName = Path.GetFileNameWithoutExtension(item.FilePath);
			FilePath = item.FilePath;
			Thumbnail = _thumbnailHelper.GetLoadingThumbnail();
			// Library items give the duration in milliseconds, unlike the tick value read from the
			// shell.
			Duration = TimeSpan.FromMilliseconds(item.VideoDuration);
			DateCreated = item.DateCreated;
			DateModified = item.DateModified;
			Dimensions = new Size(item.Width, item.Height);
			Size = item.Size;

			// check if video has cuts
			if (combineVideosController.VideoHasCuts(item.FilePath))
			{
				Duration = TimeSpan.FromSeconds(combineVideosController.GetUpdateVideoDuration(item.FilePath));
			}

			if (Dimensions.Width < 1.0 ||
				Dimensions.Height < 1.0)
			{
				_errorLoadingThumbnail = true;
				Dimensions = new Size(1920.0, 1080.0);
			}
		}

		#endregion

		/// <summary>
		/// Gets the ToolTip for showing tray item properties
		/// </summary>
		public string GetToolTip()
		{
			// Builds name, size and date lines from the resource format strings, with formatting
			// done by the controller; the date is formatted from the path, not from DateCreated.
			var toolTip = string.Empty;

			// Display a tool tip with the item's name
			toolTip = string.Format(Resources.TrayToolTipNameLabel, Path.GetFileName(FilePath)) + Environment.NewLine;

			// Display a tool tip with the item's size
			toolTip += string.Format(Resources.TrayToolTipSizeLabel, _combineVideosController.GetFormattedFileSize(Size)) + Environment.NewLine;

			// Display a tool tip with the item's created date
			toolTip += string.Format(Resources.TrayToolTipDateLabel, _combineVideosController.GetFormattedDate(FilePath));

			var width = (int)Dimensions.Width;
			var height = (int)Dimensions.Height;

			// Because of the constructor fallback this is usually true, so 1920x1080 can be shown
			// for a video whose frame size was unknown.
			if ((width > 0) && (height > 0))
			{
				toolTip += Environment.NewLine;
				toolTip += string.Format(Resources.TrayToolTipDimensionsLabel, width, height);
			}

			return toolTip;
		}

		/// <summary>
		/// Initializes the thumbnail for this item.
		/// </summary>
		public async Task InitializeThumbnailAsync()
		{
			// The load is awaited in every case, even when its result is then replaced by the
			// broken thumbnail.
			var imageSource = await _thumbnailHelper.QueueLoadThumbnailForDocument(FilePath, _maxThumbnailSize);

			if (!_errorLoadingThumbnail)
			{
				Thumbnail = imageSource;
			}
			else
			{
				Thumbnail = _thumbnailHelper.GetBrokenThumbnail();
			}
		}
	}
}
