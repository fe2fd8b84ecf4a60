/*
 * Defines the enums shared by the paint property interfaces: line caps, dashes and types, pen
 * shapes, selection fill and shape, shape and simplify shapes, palette types, simplify selection
 * flags, step styles and sequences, and text alignment. Each carries GenerateInteropDataObject
 * with StringType.Utf16, and several name a JsonConverter for their JSON form. Apart from the flag
 * set, values are explicit, start at 0 and rise by one, so changing a number changes what an
 * already stored or passed value means.
 */
using System;

using CodeGeneration;

using ComInterop;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using SnagitCommonDotNet;

using ToolsManager;

using WPFCommonControls;

using EditorDotNet;

namespace EditorDotNet
{
    [GenerateInteropDataObject(StringType.Utf16)]
    [JsonConverter(typeof(LineCapJsonConverter))]
    public enum LineCap
    {
        Flat = 0,
        Round = 1,
        RoundAnchor = 2,
        SquareAnchor = 3,
        DiamondAnchor = 4,
        TArrow = 5,
        ArrowAnchor = 6,
    }

    /// <summary>
    /// No JsonConverter is named here, so by default Newtonsoft.Json writes LineDash as its number,
    /// for example DashDot as 3.
    /// </summary>
    [GenerateInteropDataObject(StringType.Utf16)]
    public enum LineDash
    {
        Solid = 0,
        Dash = 1,
        Dot = 2,
        DashDot = 3,
        DashDotDot = 4
    }

    [GenerateInteropDataObject(StringType.Utf16)]
    [JsonConverter(typeof(LineTypeJsonConverter))]
    public enum LineType
    {
        Single = 0,
        Bezier = 1,
        PolyBezier = 2
    }

    [GenerateInteropDataObject(StringType.Utf16)]
    [JsonConverter(typeof(PenShapeJsonConverter))]
    public enum PenShape
    {
        PenSquare = 0,
        PenRound = 1,
        PenHorizontal = 2,
        PenVertical = 3,
        PenRightSlash = 4,
        PenLeftSlash = 5,
    }

    [GenerateInteropDataObject(StringType.Utf16)]
    public enum SelectionFillOptions
    {
        BGFTransparent = 0,
        BGFAutoFill = 1,
    }

    [GenerateInteropDataObject(StringType.Utf16)]
    public enum SelectionFillPresets
    {
        Speed = 0,
        PhotoQuality = 1,
    }

    [GenerateInteropDataObject(StringType.Utf16)]
    public enum SelectionShape
    {
        SSRectangle = 0,
        SSEllipse = 1,
        SSFreehand = 2,
        SSPolygon = 3,
        SSMagicPoint = 4,
        SSMagicLasso = 5,
        SSMultiple = 6,
    }

    [GenerateInteropDataObject(StringType.Utf16)]
    [JsonConverter(typeof(ShapeShapeJsonConverter))]
    public enum ShapeShape
    {
        Rectangle = 0,
        RoundedRectangle = 1,
        Ellipse = 2,
        Polygon = 3,
    }

    [GenerateInteropDataObject(StringType.Utf16)]
    public enum SimplifyPaletteType
    {
        ImageColors = 0,
        Custom = 1,
        UserGenerated = 2,
        Factory = 3
    }

    /// <summary>
    /// Values are powers of two and combine by bitwise OR: ManualShape | ManualImage is 2 + 8 = 10,
    /// and (value &amp; SmartText) != 0 tests for SmartText. None is 0 and cannot be tested as a
    /// bit.
    /// </summary>
    [Flags]
    [GenerateInteropDataObject(StringType.Utf16)]
    public enum SimplifySelectionTypeFlags
    {
        None = 0,
        AutoShape = 1,
        ManualShape = 2,
        SmartText = 4,
        ManualImage = 8,
        RestoreImage = 16
    }

    /// <summary>
    /// Rectangle, RoundedRectangle and Ellipse share names and values 0 to 2 with ShapeShape, but
    /// the two are separate types with no implicit conversion between them.
    /// </summary>
    [GenerateInteropDataObject(StringType.Utf16)]
    [JsonConverter(typeof(JsonConverters.SimplifyShapeJsonConverter))]
    public enum SimplifyShape
    {
        Rectangle = 0,
        RoundedRectangle = 1,
        Ellipse = 2,
        TextLeft = 3,
        TextCenter = 4,
        TextRight = 5,
    }

    [GenerateInteropDataObject(StringType.Utf16)]
    [JsonConverter(typeof(StepSequenceTypeJsonConverter))]
    public enum StepSequenceType
    {
        /// <summary>
        /// The Description strings show a sample of each sequence and do not change the numeric
        /// values.
        /// </summary>
        [System.ComponentModel.Description("1... 2... 3...")]
        STNumeric = 0,
        [System.ComponentModel.Description("A... B... C...")]
        STUppercaseLetter = 1,
        [System.ComponentModel.Description("a... b... c...")]
        STLowercaseLetter = 2,
    }

    [GenerateInteropDataObject(StringType.Utf16)]
    [JsonConverter(typeof(StepStyleJsonConverter))]
    public enum StepStyle
    {
        NSCircle = 0,
        NSSquare = 1,
        NSCirclePointed = 2,
        NSSquarePointed = 3,
    }

    [GenerateInteropDataObject(StringType.Utf16)]
    [JsonConverter(typeof(HorizontalAlignJsonConverter))]
    public enum ToolTextHAlign
    {
        HAlignLeft = 0,
        HAlignCenter = 1,
        HAlignRight = 2,
    }

    [GenerateInteropDataObject(StringType.Utf16)]
    [JsonConverter(typeof(VerticalAlignJsonConverter))]
    public enum ToolTextVAlign
    {
        VAlignTop = 0,
        VAlignCenter = 1,
        VAlignBottom = 2,
    }
}
