/*
 * Declares the controller side of the paint tool property panel. Each method reports one edit to a
 * tool setting, such as a colour, width, dash, shape, text style, shadow, cursor, selection or
 * simplify value, or asks for a state such as the current simplify selections or whether a crop
 * can be reset. Most On*Changed handlers carry a trailing shouldCommit flag, while font,
 * text-style, step-size, stamp and some simplify palette calls do not. BatchChangeBegin and
 * BatchChangeEnd are declared as a pair around a run of such calls. The GenerateInteropController
 * attribute from CodeGeneration marks the interface for that library.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;

using CodeGeneration;

using ComInterop;

using SnagitCommonDotNet;

using WPFCommonControls;

using EditorDotNet;

namespace EditorDotNet
{
    /// <summary>
    /// Has no base interface, so every member an implementer must supply is listed in this one
    /// declaration.
    /// </summary>
    [GenerateInteropController]
    public interface IPaintControlPropertiesController
    {
        /// <summary>
        /// global::ToolsManager.ToolMode is resolved from the root namespace, so a ToolsManager
        /// name nested inside EditorDotNet cannot capture the lookup; this file has no using for
        /// ToolsManager.
        /// </summary>
        void SelectAllObjects(global::ToolsManager.ToolMode toolMode );
        void DeselectAllObjects();
        /// <summary>
        /// livePreview is passed only to BatchChangeBegin, so a batch's preview choice is fixed at
        /// its start and BatchChangeEnd has no way to change it.
        /// </summary>
        void BatchChangeBegin(System.Boolean livePreview );
        void BatchChangeEnd();
        void SyncGlobalPropsWithCurrentPaintControl();
        void OnTailCountChanged(System.Int32 tailCount );
        /// <summary>
        /// Colours arrive as four separate Int32 channels in a, r, g, b order rather than one
        /// packed value; with 8-bit channels, opaque red is 255, 255, 0, 0. Int32 sets no range, so
        /// keeping channels in bounds falls to the caller.
        /// </summary>
        void OnForegroundArgbChanged(System.Int32 a, System.Int32 r, System.Int32 g, System.Int32 b, System.Boolean shouldCommit );
        void OnBackgroundArgbChanged(System.Int32 a, System.Int32 r, System.Int32 g, System.Int32 b, System.Boolean shouldCommit );
        void OnShadowArgbChanged(System.Int32 a, System.Int32 r, System.Int32 g, System.Int32 b, System.Boolean shouldCommit );
        void OnSelectionToolShapeChanged(SelectionShape shape, System.Boolean shouldCommit );
        /// <summary>
        /// Opacity is an Int32 while stroke width on the next line is a Double, so fractional
        /// widths pass through but opacity takes whole numbers only.
        /// </summary>
        void OnOpacityChanged(System.Int32 newOpacityValue, System.Boolean shouldCommit );
        void OnStrokeWidthChanged(System.Double newStrokeWidthValue, System.Boolean shouldCommit );
        /// <summary>
        /// Dash style has four separate handlers, for line, arrow, shape and callout, all taking
        /// the same LineDash enum, so a change to one tool's dash travels only through its own
        /// method.
        /// </summary>
        void OnLineDashChanged(LineDash newDash, System.Boolean shouldCommit );
        void OnArrowDashChanged(LineDash newDash, System.Boolean shouldCommit );
        void OnShapeDashChanged(LineDash newDash, System.Boolean shouldCommit );
        void OnCalloutDashChanged(LineDash newDash, System.Boolean shouldCommit );
        void OnDropShadowChanged(System.Boolean shadow, System.Boolean shouldCommit );
        void OnLineTypeChanged(LineType lineType, System.Boolean shouldCommit );
        void OnArrowTypeChanged(LineType lineType, System.Boolean shouldCommit );
        void OnLineStartCapChanged(LineCap lineCap, System.Boolean shouldCommit );
        void OnLineEndCapChanged(LineCap lineCap, System.Boolean shouldCommit );
        void OnArrowStyleStartChanged(ArrowStyle arrowStyle, System.Boolean shouldCommit );
        void OnArrowStyleEndChanged(ArrowStyle arrowStyle, System.Boolean shouldCommit );
        void OnArrowStartCapChanged(LineCap lineCap, System.Boolean shouldCommit );
        void OnArrowEndCapChanged(LineCap lineCap, System.Boolean shouldCommit );
        /// <summary>
        /// Arrow width can be sent per end or as one value through OnArrowWidthChanged; the
        /// interface does not tie the three together.
        /// </summary>
        void OnArrowStartWidthChanged(System.Double newW, System.Boolean shouldCommit );
        void OnArrowEndWidthChanged(System.Double newW, System.Boolean shouldCommit );
        void OnArrowWidthChanged(System.Double newW, System.Boolean shouldCommit );
        void OnArrowColorArgbChanged(System.Int32 a, System.Int32 r, System.Int32 g, System.Int32 b, System.Boolean shouldCommit );
        void OnToolPaddingChanged(System.Int32 newPadding, System.Boolean shouldCommit );
        void OnToolShapeChanged(ShapeShape newShape, System.Boolean shouldCommit );
        void OnCalloutShapeChanged(CalloutShape newShape, System.Boolean shouldCommit );
        void OnStepStyleChanged(StepStyle newStepStyle, System.Boolean shouldCommit );
        void OnStepSequenceTypeChanged(StepSequenceType newStepSequenceType, System.Boolean shouldCommit );
        void OnStepSequenceReset();
        /// <summary>
        /// Step size takes width and height with no shouldCommit flag, unlike most neighbouring
        /// handlers.
        /// </summary>
        void OnStepSizeChanged(System.Int32 width, System.Int32 height );
        void OnPenShapeChanged(PenShape newShape, System.Boolean shouldCommit );
        void OnPenSmoothingChanged(System.Boolean newSmoothing, System.Boolean shouldCommit );
        void OnBlurTypeChanged(BlurType newType, System.Boolean shouldCommit );
        void OnBlurIntensityChanged(System.Double newIntensity, System.Boolean shouldCommit );
        void OnFontFamilyChanged(System.String newFontFamily );
        void OnFontSizeChanged(System.Double newFontSize );
        void OnSelectionBoldChanged(System.Boolean newBold );
        void OnSelectionItalicChanged(System.Boolean newItalic );
        void OnSelectionUnderlineChanged(System.Boolean newUnderline );
        /// <summary>
        /// Selection text colour is RGB only, with no alpha channel, unlike the ARGB colour
        /// handlers around it.
        /// </summary>
        void OnSelectionRgbChanged(System.Int32 r, System.Int32 g, System.Int32 b );
        /// <summary>
        /// Horizontal and vertical alignment arrive together in one call, whereas the interop side
        /// sets them separately through SetToolTextHAlign and SetToolTextVAlign.
        /// </summary>
        void OnToolTextAlignChanged(ToolTextHAlign hAlign, ToolTextVAlign vAlign );
        void OnTextOutlineColorArgbChanged(System.Int32 a, System.Int32 r, System.Int32 g, System.Int32 b, System.Boolean shouldCommit );
        void OnTextOutlineStrokeWidthChanged(System.Double newW, System.Boolean shouldCommit );
        void OnShadowDirectionChanged(System.Double x, System.Double y, System.Boolean shouldCommit );
        void OnToleranceChanged(System.Int32 newTolerance, System.Boolean shouldCommit );
        void OnAntialiasingChanged(System.Boolean newAntialiasing, System.Boolean shouldCommit );
        void OnStampFileChanged(System.String newStampFile );
        void OnCalloutGradientChanged(System.Boolean gradient );
        void OnCreateAsVectorChanged(System.Boolean vector );
        void OnShadowOpacityChanged(System.Int32 opacity, System.Boolean shouldCommit );
        void OnShadowBlurChanged(System.Int32 blur, System.Boolean shouldCommit );
        /// <summary>
        /// Sends every shadow setting in one call: enable flag, RGB colour, direction x and y, blur
        /// and opacity. It overlaps the single-property shadow handlers, and its colour has no
        /// alpha channel, while OnShadowArgbChanged carries one.
        /// </summary>
        void OnShadowPropertiesChanged(System.Boolean enable, System.Int32 r, System.Int32 g, System.Int32 b, System.Double x, System.Double y, System.Int32 blur, System.Int32 opacity, System.Boolean shouldCommit );
        void OnCutOutStyleChanged(CutOutType cutOutStyle );
        void OnMagnifyScaleChanged(System.Int32 newScale, System.Boolean shouldCommit );
        void OnMagnifyIsOffsetChanged(System.Boolean isOffset );
        void OnCursorScaleChanged(System.Double newScale, System.Boolean shouldCommit );
        void OnHasBackgroundChanged(System.Boolean hasBackground, System.Boolean shouldCommit );
        void OnHasCursorIconChanged(System.Boolean hasCursorIcon, System.Boolean shouldCommit );
        void OnCursorTypeChanged(CursorType cursorType, System.Boolean shouldCommit );
        void OnCursorHighlightSizeChanged(System.Double newSize, System.Boolean shouldCommit );
        /// <summary>
        /// Takes no arguments, so it acts on whatever preview is current rather than on a named
        /// property.
        /// </summary>
        void CancelCurrentPreview();
        void OnSelectionMagicWandToleranceChanged(System.Int32 newSelectionMagicWandTolerance, System.Boolean shouldCommit );
        void OnSelectionMagicLassoToleranceChanged(System.Int32 newSelectionMagicLassoTolerance, System.Boolean shouldCommit );
        void OnSelectionGlobalColorSelectionChanged(System.Boolean global, System.Boolean shouldCommit );
        void OnSelectionIsLassoModeChanged(System.Boolean isLassoMode, System.Boolean shouldCommit );
        void OnSelectionFillOptionsChanged(SelectionFillOptions bgFill, System.Boolean shouldCommit );
        void OnSelectionFillPresetsChanged(SelectionFillPresets preset, System.Boolean shouldCommit );
        void OnVectorSelectionSmartMoveModeChanged(System.Boolean isSmartMoveMode, System.Boolean shouldCommit );
        void OnVectorSelectionSmartMoveToleranceChanged(System.Int32 newVectorSelectionSmartMoveTolerance, System.Boolean shouldCommit );
        void OnResetSmartMoveTolerance();
        void OnAutoSimplifyChanged(System.Boolean isAutoSimplify, System.Boolean shouldCommit );
        void OnSimplifyDetailChanged(System.Int32 newSimplifyDetail, System.Boolean shouldCommit );
        /// <summary>
        /// The simplify detail and colour resets take shouldCommit, while OnResetSmartMoveTolerance
        /// and OnStepSequenceReset take no arguments at all.
        /// </summary>
        void OnResetSimplifyDetail(System.Boolean shouldCommit );
        void OnResetSimplifyColors(System.Boolean shouldCommit );
        void OnSimplifyShowOriginalChanged(System.Boolean newSimplifyShowOriginal, System.Boolean shouldCommit );
        void OnSimplifyOpacityChanged(System.Int32 newSimplifyOpacity, System.Boolean shouldCommit );
        /// <summary>
        /// Simplify colours are passed as a List of InteropColor; OnSimplifyCustomColorChanged
        /// takes the same list type but no commit flag.
        /// </summary>
        void OnSimplifyColorChanged(List<InteropColor> colors, System.Boolean shouldCommit );
        void OnSimplifyCustomColorChanged(List<InteropColor> colors );
        void OnSimplifyLockAllObjectsChanged(System.Boolean isLockAllObjects, System.Boolean shouldCommit );
        void OnSimplifyMoveModeChanged(System.Boolean isMoveMode, System.Boolean shouldCommit );
        void OnSimplifyAssetChanged(System.String filename, System.Boolean shouldCommit );
        /// <summary>
        /// The index is a plain Int32; nothing in the signature bounds it to the length of the list
        /// sent through OnSimplifyColorChanged.
        /// </summary>
        void OnSimplifyColorIndexChanged(System.Int32 index, System.Boolean shouldCommit );
        void OnSimplifyShapeChanged(SimplifyShape newShape, System.Boolean shouldCommit );
        void OnSimplifyTextHeightChanged(System.Int32 newTextHeight, System.Boolean shouldCommit );
        void OnSimplifyLineSpacingChanged(System.Int32 newLineSpacing, System.Boolean shouldCommit );
        void OnSimplifyActiveColorPaletteChanged(SimplifyPaletteType paletteType );
        /// <summary>
        /// A user palette is named by its string Id and sent together with its colours; the
        /// deletion call after it takes no Id.
        /// </summary>
        void OnSimplifyActiveUserColorPaletteChanged(System.String Id, List<InteropColor> colors );
        void OnSimplifyActiveUserColorPaletteDeleted();
        /// <summary>
        /// Returns a Flags enum, so several kinds can be reported at once: AutoShape (1) with
        /// SmartText (4) comes back as 5, and None (0) means no kind is set.
        /// </summary>
        SimplifySelectionTypeFlags GetSimplifySelections();
        /// <summary>
        /// ResetCrop pairs with CanResetCrop, which answers whether a reset is available;
        /// FinishCrop takes the bApplyCrop flag.
        /// </summary>
        void ResetCrop();
        System.Boolean CanResetCrop();
        void FinishCrop(System.Boolean bApplyCrop );
    }
}
