/*
 * Tool modes and the two directions of tool management. ToolMode is serialized to JSON through
 * ToolModeJsonConverter. The controller switches and tracks tools, opens help, maps tool modes to
 * and from strings and saves the toolbar. The interop side syncs tool properties, selects tools by
 * index, shows or hides the video-from-images toolbar, and loads or saves the tools config.
 */
using CodeGeneration;
using EditorDotNet.ToolProperties.JsonConverters;
using Newtonsoft.Json;

namespace ToolsManager
{
    [GenerateInteropDataObject]
    [JsonConverter(typeof(ToolModeJsonConverter))]
    public enum ToolMode
    {
        /// <summary>
        /// Values follow declaration order from None as zero, so inserting or reordering members
        /// changes the numbers of the members after it.
        /// </summary>
        None,
        Selection,
        Callouts,
        Pen,
        Highlight,
        Arrow,
        Shape,
        Line,
        Fill,
        Eraser,
        Step,
        Stamp,
        Blur,
        Crop,
        VectorSelection,
        CutOut,
        Text,
        Magnify,
        MagicWand,
        SimplifiedUI,
        Favorites,
        DropZone,
        Cursor,
        LastTool,
        Empty
    }

    /// <summary>
    /// Marked with the Instance wrapper option and StringType.NarrowString, which governs the
    /// string members below.
    /// </summary>
    [GenerateInterop(GenerateWrappers.Instance, StringType.NarrowString)]
    public interface IToolsManagerController
    {
        void OnSwitchToolMode(ToolMode newMode);
        void TrackToolSwitched(ToolMode mode);

        void HelpCustomToolbar();
        void HelpTools(ToolMode toolMode);
        void HelpSmartRedact();

        /// <summary>
        /// These two convert between ToolMode and a string form, in opposite directions.
        /// </summary>
        string CrossPlatToolModeStringFromDotNetInterop(ToolMode toolMode);
        ToolMode DotNetInteropToolModeEnumFromString(string toolMode);

        void SaveToolBar();
    }

    [GenerateInteropInterface]
    public interface IToolsManagerInterop
    {
        void SyncCurrentToolProperties();
        /// <summary>
        /// Selects by integer index rather than by ToolMode.
        /// </summary>
        void SetSelectedTool(int index);
        void SaveToolsConfig();

        void SetCantSnapSelectionMsgState(bool msgState);
        void SetCantFindSmartMoveObjectsMsgState(bool msgState);

        void ShowVideoFromImagesToolBar();
        void HideVideoFromImagesToolBar();

        void LoadToolsConfig();
        /// <summary>
        /// Overload that takes XML text, alongside the parameterless LoadToolsConfig.
        /// </summary>
        void LoadToolsConfig(string xml);
    }
}
