/*
 * Declares interop contracts for the paint property panels, the simplify and text floaties, the
 * stamp gallery, the theme manager and the tool gallery. IPaintPropertiesInterop is a set of Set*
 * calls, one per tool property, carrying the values the controller's On*Changed handlers report
 * but with no commit flags. IPaintControlPropertiesInterop and IQuickstylesPaintProperties extend
 * it with tool-mode, sync and quickstyle calls. IStampGallery builds on the two-method
 * IStampGalleryInterop with view-model lists, loading, search and events. IThemeManagerController
 * pairs enums with to-string and from-string conversions, and IToolGalleryController supplies
 * stamp directories, thumbnails as IntPtr handles and stamp installs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using CodeGeneration;
using ComInterop;
using SnagitCommonDotNet;
using ToolsManager;

using EditorDotNet;

namespace EditorDotNet
{
    /// <summary>
    /// Inherits every Set* member of IPaintPropertiesInterop, so an implementer supplies those as
    /// well as the tool-mode, sync and quickstyle members declared here.
    /// </summary>
    [GenerateInteropInterface]
    public interface IPaintControlPropertiesInterop : IPaintPropertiesInterop
    {
        /// <summary>
        /// This overload adds forceSwitchGlobalToolMode; the base interface declares a one-argument
        /// SetToolMode, so an implementer provides both and callers select one by argument count.
        /// </summary>
        void SetToolMode(global::ToolsManager.ToolMode toolMode, System.Boolean forceSwitchGlobalToolMode );
        /// <summary>
        /// Begin and End are declared as a pair, while the controller exposes a single
        /// SyncGlobalPropsWithCurrentPaintControl; the opposite direction,
        /// SyncPaintControlWithCurrentGlobalProps, is one call that returns a Boolean.
        /// </summary>
        void SyncGlobalPropsWithCurrentPaintControlBegin();
        void SyncGlobalPropsWithCurrentPaintControlEnd();
        void CreateQuickstyle(global::ToolsManager.ToolMode mode );
        System.Boolean CanCreateQuickstyle(global::ToolsManager.ToolMode mode );
        System.Boolean SyncPaintControlWithCurrentGlobalProps();
        /// <summary>
        /// These setters mirror the controller's smart-move handlers but are absent from the base
        /// interface, so only IPaintControlPropertiesInterop implementers receive them.
        /// </summary>
        void SetVectorSelectionSmartMoveMode(System.Boolean vectorSelectionSmartMoveMode );
        void SetVectorSelectionSmartMoveTolerance(System.Int32 vectorSelectionSmartMoveTolerance );
        System.Boolean InteropUpdateInProgress { get; }
    }
}


namespace EditorDotNet
{
    [GenerateInteropInterface]
    public interface IPaintPropertiesInterop
    {
        void ObjectSelectionChanged(System.Int32 count );
        void SetTailCount(System.Int32 tailCount );
        void SetToolMode(global::ToolsManager.ToolMode toolMode );
        /// <summary>
        /// The thumbnail arrives as a raw IntPtr bitmap handle; the signature does not say who
        /// releases it, so ownership must be agreed between caller and implementer.
        /// </summary>
        void SetThumbnail(System.IntPtr hBitmap );
        void SetSelectionToolShape(SelectionShape shape );
        void SetOpacity(System.Int32 opacity );
        void SetStrokeWidth(System.Double strokeWidth );
        /// <summary>
        /// Foreground, background and shadow each have an ARGB and an RGB setter; the RGB form has
        /// no alpha parameter and so carries no opacity for that colour.
        /// </summary>
        void SetForegroundArgb(System.Int32 a, System.Int32 r, System.Int32 g, System.Int32 b );
        void SetForegroundRgb(System.Int32 r, System.Int32 g, System.Int32 b );
        void SetBackgroundArgb(System.Int32 a, System.Int32 r, System.Int32 g, System.Int32 b );
        void SetBackgroundRgb(System.Int32 r, System.Int32 g, System.Int32 b );
        void SetShadowArgb(System.Int32 a, System.Int32 r, System.Int32 g, System.Int32 b );
        void SetShadowRgb(System.Int32 r, System.Int32 g, System.Int32 b );
        void SetFontFamily(System.String fontFamily );
        void SetFontSize(System.Double fontSize );
        /// <summary>
        /// SetToolMaxPadding has no counterpart on the controller, which only reports
        /// OnToolPaddingChanged, so the padding limit flows in this direction only.
        /// </summary>
        void SetToolPadding(System.Int32 padding );
        void SetToolMaxPadding(System.Int32 maxPadding );
        void SetLineDash(LineDash dash );
        void SetArrowDash(LineDash dash );
        void SetShapeDash(LineDash dash );
        void SetCalloutDash(LineDash dash );
        void SetToolDropShadow(System.Boolean shadow );
        void SetLineType(LineType lineType );
        void SetArrowType(LineType lineType );
        void SetLineStartCap(LineCap lineCap );
        void SetLineEndCap(LineCap lineCap );
        void SetArrowStyleStart(ArrowStyle arrowStyle );
        void SetArrowStyleEnd(ArrowStyle arrowStyle );
        void SetArrowStartCap(LineCap arrowCap );
        void SetArrowEndCap(LineCap arrowCap );
        void SetShapeShape(ShapeShape shape );
        void SetCalloutShape(CalloutShape shape );
        void SetCalloutTailStyle(CalloutTailStyle tailStyle );
        void SetStepStyle(StepStyle style );
        void SetStepSequenceType(StepSequenceType sequenceType );
        /// <summary>
        /// The step value is a String rather than a number, which fits the letter sequences
        /// StepSequenceType lists as well as digits.
        /// </summary>
        void SetStepValue(System.String value );
        void SetStepSize(System.Int32 w, System.Int32 h );
        void SetSelectionBold(System.Boolean bold );
        void SetSelectionItalic(System.Boolean italic );
        void SetSelectionUnderline(System.Boolean underline );
        void SetSelectionRgb(System.Int32 r, System.Int32 g, System.Int32 b );
        void SetTextOutlineArgb(System.Int32 a, System.Int32 r, System.Int32 g, System.Int32 b );
        void SetTextOutlineWidth(System.Double width );
        void SetPenShape(PenShape shape );
        void SetPenSmoothing(System.Boolean smoothing );
        void SetBlurType(BlurType type );
        void SetBlurIntensity(System.Double intensity );
        /// <summary>
        /// Horizontal and vertical alignment are set separately here, while the controller reports
        /// both in one OnToolTextAlignChanged call.
        /// </summary>
        void SetToolTextHAlign(ToolTextHAlign align );
        void SetToolTextVAlign(ToolTextVAlign align );
        void SetShadowDirection(System.Double x, System.Double y );
        void SetTolerance(System.Int32 tolerance );
        void SetAntialiasing(System.Boolean antialiasing );
        void SetStampFile(System.String stampFile );
        void SetArrowStartWidth(System.Double newW );
        void SetArrowEndWidth(System.Double newW );
        void SetArrowWidth(System.Double newW );
        void SetArrowColorArgb(System.Int32 a, System.Int32 r, System.Int32 g, System.Int32 b );
        void SetCalloutGradient(System.Boolean gradient );
        void SetCreateAsVector(System.Boolean vector );
        void SetShadowOpacity(System.Int32 opacity );
        void SetShadowBlur(System.Int32 blur );
        void SetCutOutStyle(CutOutType cutoutStyle );
        void SetMagnifyScale(System.Int32 scale );
        void SetMagnifyIsOffset(System.Boolean isOffset );
        void SetSelectionMagicWandTolerance(System.Int32 selectionMagicWandTolerance );
        void SetSelectionMagicLassoTolerance(System.Int32 selectionMagicLassoTolerance );
        void SetGlobalColorSelection(System.Boolean global );
        void SetIsLassoMode(System.Boolean isLassoMode );
        void SetSelectionFillType(SelectionFillOptions bgFill );
        void SetSelectionFillPreset(SelectionFillPresets preset );
        void SetAutoSimplify(System.Boolean autoSimplify );
        void SetSimplifyAutoGenerated(System.Boolean autoGenerated );
        void SetSimplifyDetail(System.Int32 simplifyUIDetail );
        void SetSimplifyShowOriginal(System.Boolean simplifyShowOriginal );
        void SetSimplifyColors( List<SnagitCommonDotNet.InteropColor> colors );
        void SetSimplifyColorIndex(System.Int32 index );
        void SetSimplifyLockAllObjects(System.Boolean simplifyUILockAllObjects );
        void SetSimplifyAssetName(System.String filename );
        void SetSimplifyShape(SimplifyShape shape );
        void SetSimplifyTextHeight(System.Int32 textHeight );
        void SetSimplifyLineSpacing(System.Int32 lineSpacing );
        /// <summary>
        /// A palette is given by its SimplifyPaletteType plus either its colours or, in
        /// SetSimplifyActiveColorPalette, a string id.
        /// </summary>
        void SetSimplifyColorPalette(SimplifyPaletteType paletteType, List<SnagitCommonDotNet.InteropColor> colors );
        void SetSimplifyActiveColorPalette(SimplifyPaletteType paletteType, System.String id );
        void SetCursorScale(System.Double scale );
        void SetCursorHighlightSize(System.Double size );
        void SetHasCursorIcon(System.Boolean hasCursorIcon );
        void SetHasBackground(System.Boolean hasBackground );
        void SetCursorType(CursorType cursorType );
    }
}


namespace EditorDotNet
{
    [GenerateInteropInterface]
    public interface IQuickstylesPaintProperties : IPaintPropertiesInterop
    {
        /// <summary>
        /// Adds three members to the inherited setters: AddToQuickstyles takes a ToolMode, while
        /// the two stamp-group calls take a group name string.
        /// </summary>
        void AddToQuickstyles(global::ToolsManager.ToolMode toolMode );
        void AddToStampGroup(System.String group );
        void AddToFilteredStampGroup(System.String group );
    }
}


namespace EditorDotNet
{
    /// <summary>
    /// ISimplifyUIFloaty and ITextFloaty declare the same four members, except that
    /// ITextFloaty.Show returns a Boolean and this Show returns nothing.
    /// </summary>
    [GenerateInteropInterface]
    public interface ISimplifyUIFloaty
    {
        void Show(System.Boolean show );
        void SetFloatyPlacementRect( System.Windows.Rect rect );
        System.Boolean IsFloatyOpen();
        void UpdatePosition();
    }
}


namespace EditorDotNet
{
    /// <summary>
    /// Carries no GenerateInteropInterface attribute, unlike its base IStampGalleryInterop; the
    /// view models, lists and events it adds are not in that base.
    /// </summary>
    public interface IStampGallery : IStampGalleryInterop
    {
        StampListVm StockStampList { get; }
        StampListVm CustomStampList { get; }
        ObservableCollection<StampListVm> StampGalleryVms { get; }
        StampListVm GetDefaultCategory();
        /// <summary>
        /// The optional parameter defaults to false; C# fills the default in at each call site, so
        /// a changed default reaches only callers that are recompiled.
        /// </summary>
        StampListVm GetStampGallery(System.String group, System.Boolean returnDefaultIfGroupDoesNotExist = false );
        /// <summary>
        /// Overloaded: the string form takes a directory and returns a StampListVm, while the
        /// StampListVm form takes an existing list and returns nothing.
        /// </summary>
        StampListVm LoadStampGallery(System.String directory );
        void LoadStampGallery( StampListVm category );
        void LoadStampGalleryThumbnails( StampListVm gallery );
        void DeleteStampCategory( StampListVm list );
        void DeleteStamps(IEnumerable<PaintPropertiesVm> stamps, StampListVm parent );
        void LoadFilteredStampGallery(System.String folder, List<System.String> stamps );
        /// <summary>
        /// SearchAsync is the only member of IStampGallery that returns a Task, so its results are
        /// not settled until that Task completes.
        /// </summary>
        System.Threading.Tasks.Task SearchAsync(System.String searchString, System.String folder );
        System.Boolean SetCustomStampDirectory(System.String directory );
        void RebuildGalleryList();
        void DownloadMoreStamps(System.String category, System.String searchText );
        void ShowHelp();
        System.String GetStampFileTypeFilter();

        /// <summary>
        /// Three events carry typed args for thumbnails and categories; StampsDeleted uses the
        /// plain EventHandler and so passes no stamp data.
        /// </summary>
        event EventHandler<StampThumbnailEventArgs> StampThumbnailLoaded;
        event EventHandler<StampCategoryEventArgs> StampCategoryAdded;
        event EventHandler<StampCategoryEventArgs> StampCategoryBeingDeleted;
        event EventHandler StampsDeleted;
    }
}


namespace EditorDotNet
{
    [GenerateInteropInterface]
    public interface IStampGalleryInterop
    {
        void InstallStampPackage(System.String directory );
        void Shutdown();
    }
}


namespace EditorDotNet
{
    [GenerateInteropInterface]
    public interface ITextFloaty
    {
        System.Boolean Show(System.Boolean show );
        void SetFloatyPlacementRect( System.Windows.Rect rect );
        System.Boolean IsFloatyOpen();
        void UpdatePosition();
    }
}


namespace EditorDotNet
{
    [GenerateInteropInterface]
    public interface IThemeManagerInterop
    {
        System.Boolean IsCustomToolTheme();
        /// <summary>
        /// The two Boolean flags are independent, so the signature allows both true or both false;
        /// how those combinations are handled is up to the implementer.
        /// </summary>
        void ImportToolThemes(List<System.String> filePaths, System.Boolean areUserThemes, System.Boolean areBuiltInThemes );
        void SaveThemeAsBackup(List<System.String> filePaths );
        System.Boolean ImportThemeFromStore(System.String filePath );
    }
}


namespace EditorDotNet
{
    /// <summary>
    /// GenerateInterop is given GenerateWrappers.Native and StringType.Utf8 here, whereas the enum
    /// data objects are marked StringType.Utf16.
    /// </summary>
    [GenerateInterop(GenerateWrappers.Native, StringType.Utf8)]
    public interface IThemeManagerController
    {
        /// <summary>
        /// Each enum gets a pair of methods, one turning a value into a string and one turning a
        /// string back; the signatures do not say what an unknown string maps to.
        /// </summary>
        System.String CrossPlatPenShapeStringFromDotNetInterop(PenShape penShape);
        PenShape DotNetInteropPenShapeEnumFromString(System.String penShape);

        System.String CrossPlatLineCapStringFromDotNetInterop(LineCap lineCap);
        LineCap DotNetInteropLineCapEnumFromString(System.String lineCap);

        System.String CrossPlatShapeShapeStringFromDotNetInterop(ShapeShape shape);
        ShapeShape DotDetInteropShapeShapeEnumFromString(System.String shape);

        System.String CrossPlatCalloutShapeStringFromDotNetInterop(CalloutShape shape);
        CalloutShape DotDetInteropCalloutShapeEnumFromString(System.String shape);

        System.String CrossPlatCalloutTailStyleStringFromDotNetInterop(CalloutTailStyle tailStyle);
        CalloutTailStyle DotNetInteropCalloutTailStyleEnumFromString(System.String tailStyle);

        System.String CrossPlatStepStyleStringFromDotNetInterop(StepStyle stepStyle);
        StepStyle DotNetInteropStepStyleEnumFromString(System.String stepStyle);

        System.String CrossPlatStepSequenceTypeStringFromDotNetInterop(StepSequenceType stepSequenceType);
        StepSequenceType DotNetInteropStepSequenceTypeEnumFromString(System.String stepSequenceType);

        System.String CrossPlatHorizontalAlignStringFromDotNetInterop(ToolTextHAlign horizontalAlign);
        ToolTextHAlign DotNetInteropHorizontalAlignEnumFromString(System.String horizontalAlign);

        System.String CrossPlatVerticalAlignStringFromDotNetInterop(ToolTextVAlign verticalAlign);
        ToolTextVAlign DotNetInteropVerticalAlignEnumFromString(System.String verticalAlign);

        System.String CrossPlatDashTypeStringFromDotNetInterop(DashType dashType);
        DashType DotNetInteropDashTypeEnumFromString(System.String dashType);

        System.String CrossPlatArrowLineEndTypeStringFromDotNetInterop(ArrowLineEndType arrow);
        ArrowLineEndType DotNetInteropArrowLineEndTypeEnumFromString(System.String arrow);
    }
}


namespace EditorDotNet
{
    /// <summary>
    /// Hands out stock, custom and store stamp directories as strings, with a setter for the custom
    /// one only.
    /// </summary>
    [GenerateInteropController]
    public interface IToolGalleryController
    {
        System.String GetStockStampDir();
        System.String GetCustomStampDir();
        System.String GetStoreStampDir();
        void SetCustomStampDir(System.String directory );
        void LoadStampCategory(System.String directory, List<System.String> stamps );
        void LoadFilteredStampCategory(System.String directory, List<System.String> stamps );
        /// <summary>
        /// Thumbnails come back as raw IntPtr handles; the simplify and cursor forms take a desired
        /// System.Windows.Size, the simplify form also takes an InteropColor, and the stamp form
        /// takes only a path.
        /// </summary>
        System.IntPtr GetStampThumbnail(System.String stampFilePath );
        System.IntPtr GetSimplifyThumbnail(System.String simplifyFilePath, InteropColor color, System.Windows.Size desiredSize );
        System.String GetSimplifyThumbnailTooltip(System.String simplifyFilePath );
        System.IntPtr GetCursorThumbnail(System.String cursorFilePath, System.Windows.Size desiredSize );
        /// <summary>
        /// By their names these parameters arrive URL-encoded, while
        /// IStampGallery.DownloadMoreStamps takes plain category and searchText strings.
        /// </summary>
        void DownloadMoreStamps(System.String urlEncodedCategory, System.String urlEncodedSearchText );
        void ShowOrganizeStampsHelp();
        System.String InstallZippedStamps(System.String filePath );
        void SetToolThemeChanged(System.Boolean bChanged );

    }
}
