/*
 * Base view model for a tray item: file name and path, whether the file exists and its thumbnail
 * loaded, last interaction time, bit depth, dimensions, sub-item count, and modified, pinned and
 * auto-saved flags. Most setters are protected so that subclasses fill them, while Modified and
 * IsPinned can be set from outside. Only the field-backed properties raise change notifications
 * through SetProperty; the auto-properties change silently.
 */
using System.Windows;
using CodeGeneration;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.BottomPanel.Tray;

[GenerateInteropDataObject(StringType.Automatic)]
public class TrayItemInterop : ViewModelBase
{
    #region Public Properties

    public string FileName { get; protected set; }

    public string FilePath { get; protected set; }

    public bool ThumbnailLoaded { get; protected set; }

    public bool FileExists { get; protected set; }

    public string LastInteractionTimeString { get; protected set; }

    public int BitDepth { get; protected set; }

    /// <summary>
    /// Starts at zero by zero rather than Size.Empty, whose width and height are negative infinity.
    /// </summary>
    private Size _dimensions = new Size(0, 0);
    public Size Dimensions
    {
        get => _dimensions;
        protected set => SetProperty(ref _dimensions, value);
    }

    private int _nbSubItems;
    public int NbSubItems
    {
        get => _nbSubItems;
        protected set => SetProperty(ref _nbSubItems, value);
    }

    private bool _modified;
    public bool Modified
    {
        get => _modified;
        set => SetProperty(ref _modified, value);
    }

    private bool _isPinned;
    public bool IsPinned
    {
        get => _isPinned;
        set => SetProperty(ref _isPinned, value);
    }

    private bool _autoSaved;
    public bool AutoSaved
    {
        get => _autoSaved;
        protected set => SetProperty(ref _autoSaved, value);
    }

    #endregion

    public TrayItemInterop() { }
}
