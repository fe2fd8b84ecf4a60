/*
 * Enumerations shared by effect settings, plus a previewer contract that exposes a command.
 * EffectType numbers its sixteen effects 0 to 15 in order. It then adds alias names holding those
 * same values, so code using either naming scheme gets identical numbers. Converting such a value
 * to text may yield any of its names.
 */
using System;

namespace SnagitCommonDotNet.EffectVms
{
    public enum EffectType
    {
        /// <summary>
        /// Zero, so a default EffectType is EffectNone, the same value as None.
        /// </summary>
        EffectNone,
        EffectFilter,
        EffectBorder,
        EffectShadow,
        EffectCaption,
        EffectColorReplacement,
        EffectScale,
        EffectEdge,
        EffectTrim,
        EffectColorAdjustment,
        EffectRotation,
        EffectWatermark,
        EffectPerspectiveShear,
        EffectPageCurl,
        EffectSpotlightMagnify,
        /// <summary>
        /// Value 15. This one, EffectScale, EffectTrim and EffectRotation have no alias names
        /// below.
        /// </summary>
        EffectImageResolution,

        // The editor's names for the same effects (003)
        EnhancedBorder = EffectBorder,
        Edges = EffectEdge,
        CaptureInfo = EffectCaption,
        Perspective = EffectPerspectiveShear,
        PageCurl = EffectPageCurl,
        Shadow = EffectShadow,
        Filters = EffectFilter,
        ColorAdjustments = EffectColorAdjustment,
        ColorSwap = EffectColorReplacement,
        MagnifyingGlass = EffectSpotlightMagnify,
        Watermark = EffectWatermark,

        // The effects panel's names (003 EffectsPanelControlsVm)
        None = EffectNone,
        Border = EffectBorder,
        Edge = EffectEdge,
        Filter = EffectFilter,
        ColorAdjustment = EffectColorAdjustment,
        ColorReplacement = EffectColorReplacement,
        PerspectiveShear = EffectPerspectiveShear,
        SpotlightMagnify = EffectSpotlightMagnify,
    }

    public enum FilterType
    {
        Soften,
        Sharpen,
        Opacity,
        Monochrome,
        Grayscale,
        Invert
    }

    public enum EdgeType
    {
        Torn,
        Wave,
        Saw,
        Sharktooth,
        Fade,
        Bevel,
        NoEdge,
        /// <summary>
        /// None equals NoEdge, which is 6, not 0, so a default EdgeType is Torn.
        /// </summary>
        None = NoEdge
    }

    public enum ColorReplacementMode
    {
        Replace,
        Swap
    }

    public enum ScaleType
    {
        PercentageScale,
        ScaleToWidth,
        ScaleToHeight,
        ScaleToWidthHeight
    }

    public enum TimeStampOrder
    {
        TimeThenDate,
        TimeOnly,
        DateThenTime,
        DateOnly
    }

    public enum CaptionOutsidePosition
    {
        Left,
        Right,
        Top,
        Bottom
    }

    public enum PerspectiveType
    {
        Perspective,
        Shear
    }

    public interface IEffectPreviewer
    {
        System.Windows.Input.ICommand PreviewEffectCommand { get; }
    }
}
