// The generated models A–K of the interop (the maker's generator writes them beside EditorDotNet.Models.Generated.cs,
// which holds only L–T). Written from their callers: the values named across 003 (ThemeUtils, PaintPropertiesUtils,
// EndCapMap, CursorEnumToCursorDisplayConverter, the theme JSON converters) in the host's order.
using System;

using CodeGeneration;

using Newtonsoft.Json;

namespace EditorDotNet
{
    /// <summary>
    /// Each value is set explicitly, so reordering members keeps their numbers, while changing a
    /// number changes which member an earlier stored number reads back as.
    /// </summary>
    [GenerateInteropDataObject(StringType.Utf16)]
    public enum ArrowStyle
    {
        ASFilledBarbed = 0,
        ASFilledEquilateral = 1,
        ASFilledRounded = 2,
        ASLine = 3,
    }

    /// <summary>The cross-platform end of a line or arrow: a LineCap, or an arrow head (ArrowAnchor + ArrowStyle).</summary>
    [GenerateInteropDataObject(StringType.Utf16)]
    public enum ArrowLineEndType
    {
        /// <summary>
        /// Flat and Round (0 and 1) are the plain line ends; the arrow heads and anchors follow
        /// from 2 to 9.
        /// </summary>
        Flat = 0,
        Round = 1,
        BarbedArrow = 2,
        EquilateralArrow = 3,
        LineArrow = 4,
        RoundedArrow = 5,
        DiamondAnchor = 6,
        RoundAnchor = 7,
        SquareAnchor = 8,
        TArrow = 9,
    }

    [GenerateInteropDataObject(StringType.Utf16)]
    public enum BlurType
    {
        BlurTypeSmooth = 0,
        BlurTypePixelate = 1,
    }

    /// <summary>
    /// Json.NET reads and writes this enum through CalloutShapeJsonConverter instead of its default
    /// name or number handling, so a shape's JSON text depends on that converter.
    /// </summary>
    [GenerateInteropDataObject(StringType.Utf16)]
    [JsonConverter(typeof(CalloutShapeJsonConverter))]
    public enum CalloutShape
    {
        /// <summary>
        /// Twenty-three shapes numbered 0 to 22 without gaps: twelve balloons (0 to 11), six arrows
        /// (12 to 17), then the bubbles and the rounded rectangle (18 to 22).
        /// </summary>
        CTBalloon1 = 0,
        CTBalloon2 = 1,
        CTBalloon3 = 2,
        CTBalloon4 = 3,
        CTBalloon5 = 4,
        CTBalloon6 = 5,
        CTBalloon7 = 6,
        CTBalloon8 = 7,
        CTBalloon9 = 8,
        CTBalloon10 = 9,
        CTBalloon11 = 10,
        CTBalloon12 = 11,
        CTArrow1 = 12,
        CTArrow2 = 13,
        CTArrow3 = 14,
        CTArrow4 = 15,
        CTArrow5 = 16,
        CTArrow6 = 17,
        CTBasicSpeechBubble1 = 18,
        CTBasicSpeechBubble2 = 19,
        CTBasicThoughtBubble1 = 20,
        CTBasicThoughtBubble2 = 21,
        CTRoundedRectWithArrow = 22,
    }

    [GenerateInteropDataObject(StringType.Utf16)]
    [JsonConverter(typeof(CalloutTailStyleJsonConverter))]
    public enum CalloutTailStyle
    {
        /// <summary>
        /// None is 0, so the default value of CalloutTailStyle is None.
        /// </summary>
        None = 0,
        Straight = 1,
        Curved = 2,
    }

    [GenerateInteropDataObject(StringType.Utf16)]
    public enum CutOutType
    {
        HorzNoneCutOut = 0,
        HorzTearCutOut = 1,
        HorzWaveCutOut = 2,
        HorzSawCutOut = 3,
        HorzSharktoothCutOut = 4,
        HorzFadeCutOut = 5,
        /// <summary>
        /// Each vertical member is its horizontal counterpart plus 6, in the same order:
        /// HorzWaveCutOut 2 pairs with VertWaveCutOut 8.
        /// </summary>
        VertNoneCutOut = 6,
        VertTearCutOut = 7,
        VertWaveCutOut = 8,
        VertSawCutOut = 9,
        VertSharktoothCutOut = 10,
        VertFadeCutOut = 11,
    }

    [GenerateInteropDataObject(StringType.Utf16)]
    public enum CursorType
    {
        /// <summary>
        /// Sixteen cursors numbered 0 to 15; Arrow is 0 and so is the type's default value.
        /// </summary>
        Arrow = 0,
        ArrowAndQuestionMark = 1,
        ArrowAndSmallHourglass = 2,
        Crosshair = 3,
        FourPointedNESWArrow = 4,
        HandPointingLocation = 5,
        HandPointingPerson = 6,
        Hourglass = 7,
        IBeam = 8,
        No = 9,
        PointingHand = 10,
        TwoPointedNAndSArrow = 11,
        TwoPointedNEAndSWArrow = 12,
        TwoPointedNWAndSEArrow = 13,
        TwoPointedWandEArrow = 14,
        UpArrow = 15,
    }

    [GenerateInteropDataObject(StringType.Utf16)]
    [JsonConverter(typeof(DashTypeJsonConverter))]
    public enum DashType
    {
        /// <summary>
        /// Solid is 0 and so the type's default; like CalloutShape, its JSON goes through its own
        /// converter.
        /// </summary>
        Solid = 0,
        Dash = 1,
        Dot = 2,
        DashDot = 3,
        DashDotDot = 4,
    }
}
