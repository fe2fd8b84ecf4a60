/*
 * View model for one tray entry, built from a file path and kept current through its Update and
 * Set methods. A path update derives the name, the name with extension and the upper-case
 * extension. SetThumbnail turns a GDI bitmap handle into a frozen WPF bitmap and frees the handle.
 * The tooltip is built lazily by an injected builder and cached. Path, dimension and auto-save
 * updates clear that cache so the next read rebuilds it. A copy constructor duplicates an existing
 * item.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using TechSmith.Win32;
using ZoomAndPanCanvasLib;

namespace EditorDotNet.BottomPanel.Tray;

/// <summary>
/// View model representing a tray item
/// </summary>
internal sealed class TrayItemViewModel : TrayItemInterop
{
    private readonly ITrayToolTipBuilder _toolTipBuilder;

    private DateTime _lastInteractionTime;
    private string _extension;
    private string _videoDurationString;
    private object _thumbnail; // a BitmapSource; held as object so that the item's logic loads without WPF (Mono)
    private string _toolTip;
    private bool _shouldShowFileType;

    public TrayItemViewModel(TrayItemViewModel other)
    {
        FileName = other.FileName;
        FilePath = other.FilePath;
        ThumbnailLoaded = other.ThumbnailLoaded;
        FileExists = other.FileExists;
        LastInteractionTimeString = other.LastInteractionTimeString;
        Dimensions = other.Dimensions;
        BitDepth = other.BitDepth;
        Modified = other.Modified;
        AutoSaved = other.AutoSaved;
        ShouldShowFileType = other.ShouldShowFileType;
        IsPinned = other.IsPinned;

        // The copy shares the same tooltip builder and the same thumbnail object, since both are
        // copied by reference.
        _toolTipBuilder = other._toolTipBuilder;
        _lastInteractionTime = other._lastInteractionTime;
        _extension = other._extension;
        _videoDurationString = other._videoDurationString;
        _thumbnail = other._thumbnail;
        _toolTip = other._toolTip;

        // ItemType has no setter, so only constructors can assign it.
        ItemType = other.ItemType;
        FileNameWithExtension = other.FileNameWithExtension;
    }

    public TrayItemViewModel(string filePath, bool autoSaved, bool shouldShowFileType, bool isPinned, TrayItemType itemType, ITrayToolTipBuilder toolTipBuilder)
    {
        _toolTipBuilder = toolTipBuilder;
        AutoSaved = autoSaved;
        ShouldShowFileType = shouldShowFileType;
        ItemType = itemType;
        IsPinned = isPinned;

        // For example, a path ending in "clips\demo.mp4" gives FileName "demo",
        // FileNameWithExtension "demo.mp4" and Extension "MP4".
        UpdateFilePath(filePath);
    }

    /// <summary>
    /// Updates this tray item's file path
    /// </summary>
    public void UpdateFilePath(string newPath)
    {
        FilePath = newPath;
        FileName = Path.GetFileNameWithoutExtension(newPath);
        FileNameWithExtension = Path.GetFileName(newPath);
        // The null-conditional covers a null path, for which GetExtension returns null; a path
        // with no extension yields an empty string.
        Extension = Path.GetExtension(newPath)?.TrimStart('.').ToUpper();
        // An empty tooltip marks the cache stale, so the ToolTip getter asks the builder again
        // with the new values.
        ToolTip = string.Empty;
    }

    /// <summary>
    /// Updates this tray item's dimensions
    /// </summary>
    public void UpdateDimensions(int width, int height)
    {
        Dimensions = new Size(width, height);
        // Clears the cached tooltip so the next read rebuilds it with the new size.
        ToolTip = string.Empty;
    }

    /// <summary>
    /// Updates this tray item's sub item count.  This is for audio/video track lanes
    /// </summary>
    public void UpdateNbSubItems(int nbSubItems)
    {
        // Unlike the other updates, this leaves the cached tooltip as it is.
        NbSubItems = nbSubItems;
    }

    /// <summary>
    /// Sets this tray item's thumbnail
    /// </summary>
    public void SetThumbnail(IntPtr bitmapHandle, bool success)
    {
        // The HBITMAP is turned into a WPF bitmap first. Freeze makes that bitmap immutable so it
        // can be shared, including across threads. The GDI handle is deleted only after the bitmap
        // source has been built from it.
        BitmapSource bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(
            bitmapHandle,
            IntPtr.Zero,
            Int32Rect.Empty,
            BitmapSizeOptions.FromEmptyOptions());
        bitmapSource.Freeze();

        GDI32.DeleteObject(bitmapHandle);

        this.Thumbnail = bitmapSource;
        ThumbnailLoaded = true;
        // Bit depth comes from the pixel format, for example 32 for a Bgra32 bitmap.
        BitDepth = Thumbnail.Format.BitsPerPixel;
        // The thumbnail counts as loaded either way; success only decides FileExists.
        FileExists = success;
    }

    /// <summary>
    /// Sets whether or not this is an Auto Saved file
    /// </summary>
    public void SetIsAutoSaved(bool autoSaved)
    {
        AutoSaved = autoSaved;
        ToolTip = string.Empty;
    }

    /// <summary>
    /// Sets whether this thumbnail should overlay its file type
    /// </summary>
    public void SetShouldShowFileType(bool shouldShowFileType)
    {
        ShouldShowFileType = shouldShowFileType;
    }

    /// <summary>
    /// Updates this tray item's video duration
    /// </summary>
    public void UpdateVideoDuration(int seconds)
    {
        var time = TimeSpan.FromSeconds(seconds);
        // Under an hour, minutes and seconds are shown: 125 seconds gives "02:05". From an hour
        // up, hours are added: 3725 seconds gives "01:02:05".
        this.VideoDurationString = time.ToString(time.TotalHours >= 1 ? @"hh\:mm\:ss" : @"mm\:ss");
    }

    public TrayItemType ItemType { get; }

    public string FileNameWithExtension { get; private set; }

    public DateTime LastInteractionTime
    {
        get => _lastInteractionTime;
        set
        {
            _lastInteractionTime = value;
            // Month/day/year with a 12-hour clock and AM/PM marker. The invariant culture keeps
            // the text the same on every user locale.
            LastInteractionTimeString = _lastInteractionTime.ToString("MM/dd/yyyy hh:mm:ss tt", System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public string Extension
    {
        get => _extension;
        private set => SetProperty(ref _extension, value);
    }

    public string VideoDurationString
    {
        get => _videoDurationString;
        private set => SetProperty(ref _videoDurationString, value);
    }

    public BitmapSource Thumbnail
    {
        // The stored object is cast back, so anything assigned must be a BitmapSource or null.
        get => (BitmapSource)_thumbnail;
        private set => SetProperty(ref _thumbnail, value);
    }

    public string ToolTip
    {
        get
        {
            // Both null and empty trigger a rebuild, so a builder that returns an empty string is
            // called again on every read.
            if (string.IsNullOrEmpty(_toolTip))
            {
                _toolTip = _toolTipBuilder.GetToolTip(this);
            }
            return _toolTip;
        }

        // Setting string.Empty invalidates the cache.
        set => SetProperty(ref _toolTip, value);
    }

    public bool ShouldShowFileType
    {
        get => _shouldShowFileType;
        private set => SetProperty(ref _shouldShowFileType, value);
    }
}
