/*
 * Declares the controller contract that paint-property edits are pushed through, with one call per
 * property: colours, opacity, stroke, line and arrow styling, shapes, callouts, steps, pen, blur,
 * text formatting, outline, shadow, tolerance, antialiasing, stamps, cut-outs, magnification and
 * crop. IGlobalPaintProperties receives an implementation in InitializeGlobalProps. Most setters
 * carry a shouldCommit flag beside the new value. The font, selection-text, alignment, step-size,
 * stamp, gradient, vector, cut-out and selection-shape calls take only the value.
 */
using Dispatch;
using Dispatch.RogueValues;

namespace EditorDotNet
{
    [CodeGeneration.GenerateInteropController]
    public interface IPaintPropertiesController
    {
        void DeselectAllObjects();

        /// <summary>
        /// Opens a bracketed group of changes, with BatchChangeEnd as the closing call; nothing in
        /// this declaration forces the two to be paired or ordered.
        /// </summary>
        void BatchChangeBegin();

        void BatchChangeEnd();

        /// <summary>
        /// Colour arrives as four separate int components in alpha, red, green, blue order rather
        /// than one packed value, and the int type itself sets no 0 to 255 bound.
        /// </summary>
        void OnForegroundArgbChanged(int a,
                                     int r,
                                     int g,
                                     int b,
                                     bool shouldCommit);

        void OnBackgroundArgbChanged(int a,
                                     int r,
                                     int g,
                                     int b,
                                     bool shouldCommit);

        /// <summary>
        /// Shadow colour can be set alone here, or together with the other shadow settings through
        /// OnShadowPropertiesChanged.
        /// </summary>
        void OnShadowArgbChanged(int a,
                                     int r,
                                     int g,
                                     int b,
                                     bool shouldCommit);

        /// <summary>
        /// Unlike the neighbouring style setters, selection shape has no shouldCommit flag.
        /// </summary>
        void OnSelectionToolShapeChanged( SelectionShape shape );

        void OnOpacityChanged( int newOpacityValue,
                               bool shouldCommit );

        void OnStrokeWidthChanged( int newStrokeWidthValue,
                                   bool shouldCommit );

        void OnLineDashChanged( LineDash newDash,
                                bool shouldCommit);

        void OnArrowDashChanged( LineDash newDash,
                                 bool shouldCommit );

        void OnDropShadowChanged( bool shadow,
                                  bool shouldCommit );

        void OnLineTypeChanged( LineType lineType,
                                bool shouldCommit );

        void OnArrowTypeChanged( LineType lineType,
                                 bool shouldCommit );

        void OnLineStartCapChanged( LineCap lineCap,
                                    bool shouldCommit );

        void OnLineEndCapChanged( LineCap lineCap,
                                  bool shouldCommit );

        void OnArrowStyleStartChanged( ArrowStyle arrowStyle,
                                       bool shouldCommit );

        void OnArrowStyleEndChanged( ArrowStyle arrowStyle,
                                     bool shouldCommit );

        void OnArrowStartCapChanged( LineCap lineCap,
                                     bool shouldCommit );

        void OnArrowEndCapChanged( LineCap lineCap,
                                   bool shouldCommit );

        /// <summary>
        /// Start and end arrow widths are separate calls, and each takes a plain int.
        /// </summary>
        void OnArrowStartWidthChanged( int newW,
                                       bool shouldCommit );

        void OnArrowEndWidthChanged( int newW,
                                     bool shouldCommit );

        void OnToolPaddingChanged( int newPadding,
                                   bool shouldCommit );

        void OnToolShapeChanged( ShapeShape newShape,
                                 bool shouldCommit );

        void OnCalloutShapeChanged( CalloutShape newShape,
                                    bool shouldCommit );

        void OnStepStyleChanged( StepStyle newStepStyle,
                                 bool shouldCommit );

        void OnStepSequenceTypeChanged( StepSequenceType newStepSequenceType,
                                        bool shouldCommit );

        /// <summary>
        /// Carries no data and no commit flag, so it is a bare signal.
        /// </summary>
        void OnStepSequenceReset();

        /// <summary>
        /// Width and height travel together in one call and, unlike the other step setters, without
        /// a commit flag.
        /// </summary>
        void OnStepSizeChanged( int width,
                                int height );

        void OnPenShapeChanged( PenShape newShape,
                                bool shouldCommit );

        void OnBlurTypeChanged( BlurType newType,
                                bool shouldCommit );

        void OnBlurIntensityChanged( int newIntensity,
                                     bool shouldCommit );

        /// <summary>
        /// From here through OnSelectionRgbChanged, the font and selection-text calls take only the
        /// new value, with no shouldCommit flag.
        /// </summary>
        void OnFontFamilyChanged( string newFontFamily );

        void OnFontSizeChanged( int newFontSize );

        void OnSelectionBoldChanged( bool newBold );

        void OnSelectionItalicChanged( bool newItalic );

        void OnSelectionUnderlineChanged( bool newUnderline );
        /// <summary>
        /// Selection colour is RGB only, with no alpha component.
        /// </summary>
        void OnSelectionRgbChanged( int r, int g, int b );

        /// <summary>
        /// Horizontal and vertical alignment always travel together, so a caller changing one must
        /// still supply the other.
        /// </summary>
        void OnToolTextAlignChanged( ToolTextHAlign hAlign,
                                     ToolTextVAlign vAlign );

        /// <summary>
        /// Despite Argb in the name, only red, green and blue are passed, followed by the commit
        /// flag.
        /// </summary>
        void OnTextOutlineColorArgbChanged( int r,
                                            int g,
                                            int b,
                                            bool shouldCommit );

        void OnTextOutlineStrokeWidthChanged( int newW,
                                              bool shouldCommit );

        /// <summary>
        /// Shadow direction is a pair of doubles, x and y, not a single angle.
        /// </summary>
        void OnShadowDirectionChanged( double x,
                                       double y,
                                       bool shouldCommit );

        void OnToleranceChanged( int newTolerance,
                                 bool shouldCommit );

        void OnAntialiasingChanged( bool newAntialiasing,
                                    bool shouldCommit );

        void OnStampFileChanged( string newStampFile );

        void OnCalloutGradientChanged( bool gradient );

        void OnCreateAsVectorChanged( bool vector );

        void OnShadowOpacityChanged( int opacity,
                                     bool shouldCommit );

        void OnShadowBlurChanged( int blur,
                                  bool shouldCommit );

        /// <summary>
        /// Bundles the enable switch, RGB colour without alpha, x and y direction, blur and opacity
        /// into one call with a single commit flag, as an alternative to the separate shadow
        /// setters.
        /// </summary>
        void OnShadowPropertiesChanged( bool enable,
                                        int r,
                                        int g,
                                        int b,
                                        double x,
                                        double y,
                                        int blur,
                                        int opacity,
                                        bool shouldCommit );

        void OnCutOutStyleChanged( CutOutType cutOutStyle );

        void OnMagnifyScaleChanged( int newScale,
                                    bool shouldCommit );

        void CancelCurrentPreview();

        void ResetCrop();

        /// <summary>
        /// Returns a bool so a caller can test this before invoking ResetCrop.
        /// </summary>
        bool CanResetCrop();
        /// <summary>
        /// The bool is the only input, so the caller alone decides whether the crop is applied when
        /// cropping finishes.
        /// </summary>
        void FinishCrop( bool bApplyCrop );
    }
}
