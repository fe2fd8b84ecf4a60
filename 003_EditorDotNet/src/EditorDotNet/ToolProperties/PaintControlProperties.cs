/*
 * Keeps one shared set of paint properties. The host fills them between
 * SyncGlobalPropsWithCurrentPaintControlBegin and End, and AllPropertiesUpdated is raised when the
 * outermost End is reached. Tools push properties with SyncGlobalProperties. It snapshots the
 * current values, copies the new ones in, and sends each changed property to the controller inside
 * one BatchChangeBegin/End pair. SyncPaintControlWithCurrentGlobalProps resends everything, but is
 * refused while a host update is running. Quickstyles are created from a copy of the current
 * properties with the requested tool mode.
 */
using System;
using System.Windows.Media;
using EditorDotNet.ToolProperties;
using ToolsManager;

namespace EditorDotNet
{
    /// <summary>
    /// The global paint properties the host's paint control and the tools share. The host sets them through the inherited
    /// IPaintPropertiesInterop setters between SyncGlobalPropsWithCurrentPaintControlBegin/End; the tools' changes go to the host
    /// through <see cref="IPaintControlPropertiesController"/> in one batch.
    /// </summary>
    public class PaintControlProperties : PaintPropertiesVm, IPaintControlProperties, IPaintControlPropertiesInterop
    {
        private readonly IPaintControlPropertiesController _controller;
        private readonly IQuickstyleProvider _quickstyleProvider;
        private readonly ISelectAllObjects _selectAll;
        /// <summary>
        /// Nesting depth of host updates: Begin adds one, and End removes one but never goes below
        /// zero.
        /// </summary>
        private int _interopUpdateDepth;

        public PaintControlProperties(IPaintControlPropertiesController controller, IQuickstyleProvider quickstyleProvider, ISelectAllObjects selectAll)
        {
            _controller = controller;
            _quickstyleProvider = quickstyleProvider;
            _selectAll = selectAll;
        }

        /// <summary>The host selected objects (select all): the tool properties panel shows how many.</summary>
        void IPaintPropertiesInterop.ObjectSelectionChanged(int count)
        {
            _selectAll.SelectionCount = count;
        }

        public event EventHandler AllPropertiesUpdated;

        public bool InteropUpdateInProgress => _interopUpdateDepth > 0;

        public bool VectorSelectionSmartMoveMode { get; private set; }

        public int VectorSelectionSmartMoveTolerance { get; private set; }

        /// <summary>
        /// This only copies the values. Unlike SyncGlobalProperties, nothing is sent to the
        /// controller.
        /// </summary>
        public void SetProperties(IPaintProperties properties) => CopyFrom(properties, true, true);

        public void SyncGlobalProperties(IPaintProperties properties, bool force = false)
        {
            if (properties == null)
            {
                return;
            }

            // The snapshot is taken before CopyFrom, so SendChanges can compare the old values
            // with the new ones.
            var before = new PaintPropertiesVm(this);
            CopyFrom(properties, true, true);
            // BatchChangeEnd sits in finally, so the batch is closed even if one of the controller
            // calls throws.
            _controller.BatchChangeBegin(false);
            try
            {
                SendChanges(before, force);
            }
            finally
            {
                _controller.BatchChangeEnd();
            }
        }

        public void SetToolMode(ToolMode toolMode, bool forceSwitchGlobalToolMode)
        {
            // The assignment is skipped when the mode is unchanged, unless the caller forces it to
            // re-apply the same mode.
            if (forceSwitchGlobalToolMode || ToolMode != toolMode)
            {
                ToolMode = toolMode;
            }
        }

        public void SyncGlobalPropsWithCurrentPaintControlBegin() => _interopUpdateDepth++;

        public void SyncGlobalPropsWithCurrentPaintControlEnd()
        {
            // A call to End without a matching Begin leaves the depth at zero rather than
            // negative.
            if (_interopUpdateDepth > 0)
            {
                _interopUpdateDepth--;
            }

            // The event fires whenever the depth is zero after End. For example, Begin, Begin,
            // End, End fires only on the second End.
            if (_interopUpdateDepth == 0)
            {
                AllPropertiesUpdated?.Invoke(this, EventArgs.Empty);
            }
        }

        public bool CanCreateQuickstyle(ToolMode mode) =>
            QuickstyleProvider.CanHaveQuickstyles(mode) && !_quickstyleProvider.QuickstyleExists(new PaintPropertiesVm(this) { ToolMode = mode });

        public void CreateQuickstyle(ToolMode mode)
        {
            if (CanCreateQuickstyle(mode))
            {
                // IsDefault false marks the quickstyle as user-made, unlike the stock galleries'
                // styles.
                _quickstyleProvider.CreateNewQuickstyle(new PaintPropertiesVm(this) { ToolMode = mode, IsDefault = false });
            }
        }

        /// <summary>Asks the host to draw with these properties again; false when the host is updating them itself.</summary>
        public bool SyncPaintControlWithCurrentGlobalProps()
        {
            if (InteropUpdateInProgress)
            {
                return false;
            }

            // Copying this object onto itself leaves the snapshot equal to the current values.
            // Only force=true makes every property go out to the host.
            SyncGlobalProperties(this, true);
            return true;
        }

        public void SetVectorSelectionSmartMoveMode(bool vectorSelectionSmartMoveMode) => VectorSelectionSmartMoveMode = vectorSelectionSmartMoveMode;

        public void SetVectorSelectionSmartMoveTolerance(int vectorSelectionSmartMoveTolerance) => VectorSelectionSmartMoveTolerance = vectorSelectionSmartMoveTolerance;

        private void SendChanges(IPaintProperties before, bool force)
        {
            // object.Equals handles nulls and boxed values, and force skips the comparison
            // altogether.
            bool Changed<T>(T a, T b) => force || !Equals(a, b);

            // Colours go out as separate A, R, G, B channels through Argb. For example, a change
            // of ForegroundColor calls OnForegroundArgbChanged with its four channels and true.
            if (Changed(before.ForegroundColor, ForegroundColor)) Argb(ForegroundColor, _controller.OnForegroundArgbChanged);
            if (Changed(before.BackgroundColor, BackgroundColor)) Argb(BackgroundColor, _controller.OnBackgroundArgbChanged);
            if (Changed(before.ShadowColor, ShadowColor)) Argb(ShadowColor, _controller.OnShadowArgbChanged);
            if (Changed(before.ArrowColor, ArrowColor)) Argb(ArrowColor, _controller.OnArrowColorArgbChanged);
            if (Changed(before.TextOutlineColor, TextOutlineColor)) Argb(TextOutlineColor, _controller.OnTextOutlineColorArgbChanged);
            if (Changed(before.Opacity, Opacity)) _controller.OnOpacityChanged(Opacity, true);
            if (Changed(before.StrokeWidth, StrokeWidth)) _controller.OnStrokeWidthChanged(StrokeWidth, true);
            if (Changed(before.LineDash, LineDash)) _controller.OnLineDashChanged(LineDash, true);
            if (Changed(before.ArrowDash, ArrowDash)) _controller.OnArrowDashChanged(ArrowDash, true);
            if (Changed(before.ShapeDash, ShapeDash)) _controller.OnShapeDashChanged(ShapeDash, true);
            if (Changed(before.CalloutDash, CalloutDash)) _controller.OnCalloutDashChanged(CalloutDash, true);
            if (Changed(before.DropShadowEnabled, DropShadowEnabled)) _controller.OnDropShadowChanged(DropShadowEnabled, true);
            if (Changed(before.LineType, LineType)) _controller.OnLineTypeChanged(LineType, true);
            if (Changed(before.ArrowType, ArrowType)) _controller.OnArrowTypeChanged(ArrowType, true);
            if (Changed(before.LineStartCap, LineStartCap)) _controller.OnLineStartCapChanged(LineStartCap, true);
            if (Changed(before.LineEndCap, LineEndCap)) _controller.OnLineEndCapChanged(LineEndCap, true);
            if (Changed(before.ArrowStyleStart, ArrowStyleStart)) _controller.OnArrowStyleStartChanged(ArrowStyleStart, true);
            if (Changed(before.ArrowStyleEnd, ArrowStyleEnd)) _controller.OnArrowStyleEndChanged(ArrowStyleEnd, true);
            if (Changed(before.ArrowStartCap, ArrowStartCap)) _controller.OnArrowStartCapChanged(ArrowStartCap, true);
            if (Changed(before.ArrowEndCap, ArrowEndCap)) _controller.OnArrowEndCapChanged(ArrowEndCap, true);
            if (Changed(before.ArrowStartWidth, ArrowStartWidth)) _controller.OnArrowStartWidthChanged(ArrowStartWidth, true);
            if (Changed(before.ArrowEndWidth, ArrowEndWidth)) _controller.OnArrowEndWidthChanged(ArrowEndWidth, true);
            if (Changed(before.ArrowWidth, ArrowWidth)) _controller.OnArrowWidthChanged(ArrowWidth, true);
            if (Changed(before.ToolPadding, ToolPadding)) _controller.OnToolPaddingChanged(ToolPadding, true);
            if (Changed(before.ToolShape, ToolShape)) _controller.OnToolShapeChanged(ToolShape, true);
            if (Changed(before.CalloutShape, CalloutShape)) _controller.OnCalloutShapeChanged(CalloutShape, true);
            // A null TailCount is never sent, even when it changed or when forced.
            if (Changed(before.TailCount, TailCount) && TailCount.HasValue) _controller.OnTailCountChanged(TailCount.Value);
            if (Changed(before.StepStyle, StepStyle)) _controller.OnStepStyleChanged(StepStyle, true);
            if (Changed(before.StepSequenceType, StepSequenceType)) _controller.OnStepSequenceTypeChanged(StepSequenceType, true);
            // Width and height go out together in one call when either of them changes. Text
            // alignment and shadow direction below are paired the same way.
            if (Changed(before.StepWidth, StepWidth) || Changed(before.StepHeight, StepHeight)) _controller.OnStepSizeChanged(StepWidth, StepHeight);
            if (Changed(before.PenShape, PenShape)) _controller.OnPenShapeChanged(PenShape, true);
            if (Changed(before.PenSmoothing, PenSmoothing)) _controller.OnPenSmoothingChanged(PenSmoothing, true);
            if (Changed(before.BlurType, BlurType)) _controller.OnBlurTypeChanged(BlurType, true);
            if (Changed(before.BlurIntensity, BlurIntensity)) _controller.OnBlurIntensityChanged(BlurIntensity, true);
            // A null FontFamily is never sent, even when it changed or when forced.
            if (Changed(before.FontFamily, FontFamily) && FontFamily != null) _controller.OnFontFamilyChanged(FontFamily);
            if (Changed(before.FontSize, FontSize)) _controller.OnFontSizeChanged(FontSize);
            if (Changed(before.ToolHorizontalAlign, ToolHorizontalAlign) || Changed(before.ToolVerticalAlign, ToolVerticalAlign)) _controller.OnToolTextAlignChanged(ToolHorizontalAlign, ToolVerticalAlign);
            if (Changed(before.TextOutlineWidth, TextOutlineWidth)) _controller.OnTextOutlineStrokeWidthChanged(TextOutlineWidth, true);
            if (Changed(before.ShadowDirectionX, ShadowDirectionX) || Changed(before.ShadowDirectionY, ShadowDirectionY)) _controller.OnShadowDirectionChanged(ShadowDirectionX, ShadowDirectionY, true);
            if (Changed(before.Tolerance, Tolerance)) _controller.OnToleranceChanged(Tolerance, true);
            if (Changed(before.Antialiasing, Antialiasing)) _controller.OnAntialiasingChanged(Antialiasing, true);
            // An empty or null stamp file is never sent, even when it changed or when forced.
            if (Changed(before.StampFile, StampFile) && !string.IsNullOrEmpty(StampFile)) _controller.OnStampFileChanged(StampFile);
            if (Changed(before.CalloutGradient, CalloutGradient)) _controller.OnCalloutGradientChanged(CalloutGradient);
            if (Changed(before.CreateAsVector, CreateAsVector)) _controller.OnCreateAsVectorChanged(CreateAsVector);
            if (Changed(before.ShadowOpacity, ShadowOpacity)) _controller.OnShadowOpacityChanged(ShadowOpacity, true);
            if (Changed(before.ShadowBlur, ShadowBlur)) _controller.OnShadowBlurChanged(ShadowBlur, true);
            if (Changed(before.CutOutStyle, CutOutStyle)) _controller.OnCutOutStyleChanged(CutOutStyle);
        }

        /// <summary>
        /// Every colour callback gets true as its last argument.
        /// </summary>
        private static void Argb(Color color, Action<int, int, int, int, bool> send) => send(color.A, color.R, color.G, color.B, true);
    }
}
