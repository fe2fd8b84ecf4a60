/*
 * Builds localized tooltip text from a tool's paint settings and decides whether two property sets
 * for the same tool match. GetTooltip switches on ToolMode and appends one Resources-formatted
 * line per relevant setting, separated by newlines. It turns enum values into display text through
 * the private cap, dash, pen-shape, shape and step-style helpers and the public
 * GetDirectionString. IsConsistent, an extension method on IPaintProperties, rejects nulls and
 * differing tools, then compares shadow settings for the tools that draw shadows, then compares
 * tool-specific settings in a second switch, returning false at the first difference found. Every
 * member is static and reads only its arguments, so calls need no particular order.
 */
using EditorDotNet.ToolThemes;
using SnagitCommonDotNet;
using SnagitCommonDotNetRes;
using System;
using System.IO;
using System.Windows.Media;
using ToolsManager;
using WPFCommonControls;
using Color = System.Windows.Media.Color;
using SystemFonts = System.Windows.SystemFonts;

namespace EditorDotNet.ToolProperties
{
    /// <summary>
    /// Stateless helpers; each method works only from the IPaintProperties it is given and the
    /// localized Resources strings.
    /// </summary>
    public static class PaintPropertiesUtils
    {
        /// <summary>
        /// Returns a multi-line description of the current tool's settings, or string.Empty when
        /// there is nothing to show. Lines are joined with "\n", and the last line of each branch
        /// has no trailing newline, so the text never ends in a blank line. Colors are shown
        /// through their R, G and B bytes only; alpha never appears in the text.
        /// </summary>
        public static string GetTooltip(IPaintProperties properties)
        {
            // A null property set gives an empty tooltip rather than an exception, so callers can
            // pass whatever tool is active without checking it first.
            if (properties == null)
            {
                return string.Empty;
            }

            // Every branch below appends to this accumulator and returns it directly, except
            // Selection and CutOut, which return a single fixed string.
            string tooltip = string.Empty;

            switch (properties.ToolMode)
            {
                case ToolMode.Selection:
                    {
                        // The Selection tool shows only the name of its selection shape, with no
                        // settings. A shape value not listed here leaves the inner switch, reaches
                        // the break, and falls through to the empty return at the end of the
                        // method.
                        switch (properties.SelectionToolShape)
                        {
                            case SelectionShape.SSEllipse:
                                {
                                    return Resources.SelectionEllipse;
                                }
                            case SelectionShape.SSFreehand:
                                {
                                    return Resources.SelectionFreehand;
                                }
                            case SelectionShape.SSPolygon:
                                {
                                    return Resources.SelectionPolygon;
                                }
                            case SelectionShape.SSRectangle:
                                {
                                    return Resources.SelectionRectangle;
                                }
                            case SelectionShape.SSMagicPoint:
                                {
                                    return Resources.SelectionWandText;
                                }
                            case SelectionShape.SSMagicLasso:
                                {
                                    return Resources.SelectionLassoText;
                                }
                        }
                        // Reached only for an unlisted selection shape; control then goes to the
                        // final return of string.Empty.
                        break;
                    }
                case ToolMode.Arrow:
                    {
                        // The format receives the three color bytes as separate arguments. For
                        // example, pure red passes 255, 0, 0, and the text depends on how the
                        // Resources format lays them out.
                        tooltip += string.Format(Resources.ToolTipColorFormat, properties.ForegroundColor.R, properties.ForegroundColor.G, properties.ForegroundColor.B) + "\n";
                        tooltip += string.Format(Resources.ToolTipWidthFormat, properties.StrokeWidth) + "\n";

                        // The shadow line appears only when the drop shadow is on, and it names
                        // only the direction. Shadow color, blur and opacity are not described.
                        if (properties.DropShadowEnabled)
                        {
                            tooltip += string.Format(Resources.ToolTipShadowFormat, GetDirectionString(properties.ShadowDirectionEnum)) + "\n";
                        }

                        // The arrow style is passed with the cap so that an ArrowAnchor cap is
                        // shown by its arrowhead style rather than a generic cap name; other caps
                        // ignore the style.
                        tooltip += string.Format(Resources.ToolTipStartCap, GetCapString(properties.ArrowStartCap, properties.ArrowStyleStart)) + "\n";
                        tooltip += string.Format(Resources.ToolTipEndCap, GetCapString(properties.ArrowEndCap, properties.ArrowStyleEnd)) + "\n";
                        // The style line carries no trailing newline because it may be the last
                        // line. The optional Bezier line therefore adds its own leading "\n"
                        // instead.
                        tooltip += string.Format(Resources.ToolTipStyleFormat, GetDashString(properties.ArrowDash));

                        // Only Bezier arrows get an extra type line; any other ArrowType adds
                        // nothing.
                        if (properties.ArrowType == LineType.Bezier)
                        {
                            tooltip += "\n" + Resources.ToolTipTypeBezier;
                        }
                        return tooltip;
                    }
                case ToolMode.Stamp:
                    {
                        // Only the file name part of the stamp path is shown, so "a\b\c.png"
                        // becomes "c.png".
                        tooltip += string.Format(Resources.ToolTipFile, Path.GetFileName(properties.StampFile)) + "\n";
                        // Path.GetFileName on a folder path returns its last segment, so "a\b"
                        // shows "b". A path that ends in a separator returns an empty segment.
                        tooltip += string.Format(Resources.ToolTipCategory, Path.GetFileName(properties.StampFolder));
                        return tooltip;
                    }
                // Pen tooltip has three lines: color, width, and the pen tip shape from
                // GetPenShapeString.
                case ToolMode.Pen:
                    {
                        tooltip += string.Format(Resources.ToolTipColorFormat, properties.ForegroundColor.R, properties.ForegroundColor.G, properties.ForegroundColor.B) + "\n";
                        tooltip += string.Format(Resources.ToolTipWidthFormat, properties.StrokeWidth) + "\n";
                        tooltip += string.Format(Resources.ToolTipShapeFormat, GetPenShapeString(properties.PenShape));
                        return tooltip;
                    }
                case ToolMode.Highlight:
                    {
                        tooltip += string.Format(Resources.ToolTipColorFormat, properties.ForegroundColor.R, properties.ForegroundColor.G, properties.ForegroundColor.B) + "\n";
                        // The Opacity value is passed unchanged to the transparency format; no
                        // conversion between opacity and transparency is done here.
                        tooltip += string.Format(Resources.ToolTipTransparency, properties.Opacity);
                        return tooltip;
                    }
                case ToolMode.Blur:
                    {
                        // Only BlurTypePixelate is named as pixelate; every other BlurType value
                        // is described as smooth.
                        tooltip += string.Format(Resources.ToolTipType, (properties.BlurType == BlurType.BlurTypePixelate) ? Resources.BlurTypePixelate : Resources.BlurTypeSmooth) + "\n";
                        tooltip += string.Format(Resources.ToolTipIntensity, properties.BlurIntensity);
                        return tooltip;
                    }
                // Callouts and Text share one block. The later checks on ToolMode pick the lines
                // that belong to only one of the two.
                case ToolMode.Callouts:
                case ToolMode.Text:
                    {
                        // The != test compares the whole color, alpha included, so only the exact
                        // Colors.Transparent value skips the outline line. Any other fully
                        // transparent color is still listed.
                        if (properties.ForegroundColor != Colors.Transparent)
                        {
                            tooltip += string.Format(Resources.ToolTipColorOutline, properties.ForegroundColor.R, properties.ForegroundColor.G, properties.ForegroundColor.B) + "\n";
                        }

                        if (properties.BackgroundColor != Colors.Transparent)
                        {
                            tooltip += string.Format(Resources.ToolTipColorFill, properties.BackgroundColor.R, properties.BackgroundColor.G, properties.BackgroundColor.B) + "\n";
                        }

                        if (properties.DropShadowEnabled)
                        {
                            tooltip += string.Format(Resources.ToolTipShadowFormat, GetDirectionString(properties.ShadowDirectionEnum)) + "\n";
                        }

                        // The text color line is always present, unlike the outline and fill lines
                        // above it.
                        tooltip += string.Format(Resources.ToolTipColorText, properties.TextSelectionColor.R, properties.TextSelectionColor.G, properties.TextSelectionColor.B) + "\n";

                        // Callouts show their stroke width. Text instead shows outline width and
                        // outline color, and does so only when the outline width is positive.
                        if (properties.ToolMode == ToolMode.Callouts)
                        {
                            tooltip += string.Format(Resources.ToolTipWidthFormat, properties.StrokeWidth) + "\n";
                        }
                        else if (properties.TextOutlineWidth > 0)
                        {
                            // With an outline width of 0 or less, neither this line nor the
                            // outline color line is written.
                            tooltip += string.Format(Resources.ToolTipTextOutlineFormat, properties.TextOutlineWidth) + "\n";
                            tooltip += string.Format(Resources.ToolTipColorOutline, properties.TextOutlineColor.R, properties.TextOutlineColor.G, properties.TextOutlineColor.B) + "\n";
                        }

                        // Padding is listed for both Callouts and Text.
                        tooltip += string.Format(Resources.ToolTipPadding, properties.ToolPadding) + "\n";

                        // The tail line needs three things: the tool is Callouts, ThemeUtils
                        // reports that the callout shape allows tails, and TailCount has a value.
                        // A null count writes nothing.
                        if (properties.ToolMode == ToolMode.Callouts && ThemeUtils.CalloutShapeAllowsTails(properties.CalloutShape))
                        {
                            if (properties.TailCount.HasValue)
                                tooltip += string.Format(Resources.ToolTipTailCount, properties.TailCount.GetValueOrDefault()) + "\n";
                        }

                        // The font line holds the family and size. Bold, italic and underline are
                        // added to this same line as ", Bold"-style suffixes in that fixed order,
                        // so a bold italic font ends with ", Bold, Italic" with the localized
                        // words.
                        tooltip += string.Format(Resources.ToolTipTextFont, properties.FontFamily, properties.FontSize);
                        if (properties.TextSelectionBold)
                        {
                            tooltip += ", " + Resources.TextBold;
                        }
                        if (properties.TextSelectionItalic)
                        {
                            tooltip += ", " + Resources.TextItalic;
                        }
                        if (properties.TextSelectionUnderline)
                        {
                            tooltip += ", " + Resources.TextUnderline;
                        }
                        return tooltip;
                    }
                // Line builds the same sequence as Arrow, but it reads the Line* properties
                // instead of the Arrow* ones.
                case ToolMode.Line:
                    {
                        tooltip += string.Format(Resources.ToolTipColorFormat, properties.ForegroundColor.R, properties.ForegroundColor.G, properties.ForegroundColor.B) + "\n";
                        tooltip += string.Format(Resources.ToolTipWidthFormat, properties.StrokeWidth) + "\n";

                        if (properties.DropShadowEnabled)
                        {
                            tooltip += string.Format(Resources.ToolTipShadowFormat, GetDirectionString(properties.ShadowDirectionEnum)) + "\n";
                        }

                        // Lines carry no arrow style of their own, so ASLine is passed. An
                        // ArrowAnchor cap on a line is therefore described as the line arrowhead.
                        tooltip += string.Format(Resources.ToolTipStartCap, GetCapString(properties.LineStartCap, ArrowStyle.ASLine)) + "\n";
                        tooltip += string.Format(Resources.ToolTipEndCap, GetCapString(properties.LineEndCap, ArrowStyle.ASLine)) + "\n";
                        tooltip += string.Format(Resources.ToolTipStyleFormat, GetDashString(properties.LineDash));

                        // As with arrows, only Bezier lines get the extra type line, and it brings
                        // its own leading newline.
                        if (properties.LineType == LineType.Bezier)
                        {
                            tooltip += "\n" + Resources.ToolTipTypeBezier;
                        }
                        return tooltip;
                    }
                case ToolMode.Shape:
                    {
                        // Shape starts with the shape name, then outline and fill colors, each
                        // skipped when it equals Colors.Transparent exactly, then outline width
                        // and dash style.
                        tooltip += string.Format(Resources.ToolTipShapeFormat, GetShapeString(properties.ToolShape)) + "\n";

                        if (properties.ForegroundColor != Colors.Transparent)
                        {
                            tooltip += string.Format(Resources.ToolTipColorOutline, properties.ForegroundColor.R, properties.ForegroundColor.G, properties.ForegroundColor.B) + "\n";
                        }

                        if (properties.BackgroundColor != Colors.Transparent)
                        {
                            tooltip += string.Format(Resources.ToolTipColorFill, properties.BackgroundColor.R, properties.BackgroundColor.G, properties.BackgroundColor.B) + "\n";
                        }

                        tooltip += string.Format(Resources.ToolTipOutlineWidth, properties.StrokeWidth) + "\n";
                        tooltip += string.Format(Resources.ToolTipStyleFormat, GetDashString(properties.ShapeDash));
                        return tooltip;
                    }
                case ToolMode.Fill:
                    {
                        // The Fill tool's single color line comes from BackgroundColor, not
                        // ForegroundColor.
                        tooltip += string.Format(Resources.ToolTipColorFormat, properties.BackgroundColor.R, properties.BackgroundColor.G, properties.BackgroundColor.B);
                        return tooltip;
                    }
                case ToolMode.Eraser:
                    {
                        // The Eraser shows only its width, with no trailing newline.
                        tooltip += string.Format(Resources.ToolTipWidthFormat, properties.StrokeWidth);
                        return tooltip;
                    }
                case ToolMode.Step:
                    {
                        // Step writes a fill line only for a non-transparent background. The
                        // number color is taken from ForegroundColor and shown with the text-color
                        // format.
                        if (properties.BackgroundColor != Colors.Transparent)
                        {
                            tooltip += string.Format(Resources.ToolTipColorFill, properties.BackgroundColor.R, properties.BackgroundColor.G, properties.BackgroundColor.B) + "\n";
                        }
                        tooltip += string.Format(Resources.ToolTipColorText, properties.ForegroundColor.R, properties.ForegroundColor.G, properties.ForegroundColor.B) + "\n";
                        // The step marker style is described through GetStampShapeString.
                        tooltip += string.Format(Resources.ToolTipShapeFormat, GetStampShapeString(properties.StepStyle));
                        return tooltip;
                    }
                case ToolMode.Magnify:
                    {
                        // Magnify lists shape, border color, magnification, width and then the
                        // offset flag as the last line.
                        tooltip += string.Format(Resources.ToolTipShapeFormat, GetShapeString(properties.ToolShape)) + "\n";
                        tooltip += string.Format(Resources.ToolTipColorFormat, properties.ForegroundColor.R, properties.ForegroundColor.G, properties.ForegroundColor.B) + "\n";
                        tooltip += string.Format(Resources.ToolTipMagnificationFormat, properties.MagnifyScale) + "\n";
                        tooltip += string.Format(Resources.ToolTipWidthFormat, properties.StrokeWidth) + "\n";
                        // The offset flag is rendered as the localized On or Off word after its
                        // label, separated by a space.
                        tooltip += Resources.ToolTipOffsetLabel + " " + (properties.MagnifyIsOffset ? Resources.On : Resources.Off);
                        return tooltip;
                    }
                case ToolMode.Cursor:
                    {
                        // Cursor always lists both colors and the width, with no transparency
                        // check.
                        tooltip += string.Format(Resources.ToolTipColorOutline, properties.ForegroundColor.R, properties.ForegroundColor.G, properties.ForegroundColor.B) + "\n";
                        tooltip += string.Format(Resources.ToolTipColorFill, properties.BackgroundColor.R, properties.BackgroundColor.G, properties.BackgroundColor.B) + "\n";
                        tooltip += string.Format(Resources.ToolTipOutlineWidth, properties.StrokeWidth);
                        return tooltip;
                    }
                case ToolMode.CutOut:
                    {
                        // Each cut-out style maps to a direction word. Styles with an edge effect
                        // append the effect name after a space, so HorzSawCutOut gives the
                        // horizontal word, a space, then the saw word; the "None" styles give the
                        // direction word alone.
                        switch (properties.CutOutStyle)
                        {
                            case CutOutType.HorzNoneCutOut:
                                return Resources.HorizontalText;
                            case CutOutType.HorzFadeCutOut:
                                return Resources.HorizontalText + " " + Resources.CutOutFade;
                            case CutOutType.HorzSawCutOut:
                                return Resources.HorizontalText + " " + Resources.CutOutSaw;
                            case CutOutType.HorzSharktoothCutOut:
                                return Resources.HorizontalText + " " + Resources.CutOutSharktooth;
                            case CutOutType.HorzTearCutOut:
                                return Resources.HorizontalText + " " + Resources.CutOutTear;
                            case CutOutType.HorzWaveCutOut:
                                return Resources.HorizontalText + " " + Resources.CutOutWave;
                            case CutOutType.VertNoneCutOut:
                                return Resources.VerticalText;
                            case CutOutType.VertFadeCutOut:
                                return Resources.VerticalText + " " + Resources.CutOutFade;
                            case CutOutType.VertSawCutOut:
                                return Resources.VerticalText + " " + Resources.CutOutSaw;
                            case CutOutType.VertSharktoothCutOut:
                                return Resources.VerticalText + " " + Resources.CutOutSharktooth;
                            case CutOutType.VertTearCutOut:
                                return Resources.VerticalText + " " + Resources.CutOutTear;
                            case CutOutType.VertWaveCutOut:
                                return Resources.VerticalText + " " + Resources.CutOutWave;
                        }
                        // Reached only for a CutOutStyle not listed above; the method then returns
                        // string.Empty.
                        break;
                    }
                case ToolMode.SimplifiedUI:
                    {
                        // The SimplifiedUI tooltip is the SimplifyFile value itself. It is not
                        // reduced to a file name the way the stamp path is.
                        tooltip += properties.SimplifyFile;
                        return tooltip;
                    }
                // Tools with no case here, MagicWand among them, get an empty tooltip.
                default:
                    return string.Empty;
            }

            // Reached only through the Selection and CutOut breaks, when their inner switch
            // matched no value.
            return string.Empty;
        }

        /// <summary>
        /// Names the arrowhead drawn for an ArrowAnchor cap. GetCapString calls it only for that
        /// cap; an unlisted style gives an empty name.
        /// </summary>
        private static string GetCapStringForArrow(ArrowStyle style)
        {
            switch (style)
            {
                case ArrowStyle.ASFilledBarbed:
                    return Resources.ArrowStyleBarbed;
                case ArrowStyle.ASLine:
                    return Resources.ArrowStyleLine;
                case ArrowStyle.ASFilledEquilateral:
                    return Resources.ArrowStyleEquilateral;
                case ArrowStyle.ASFilledRounded:
                    return Resources.ArrowStyleRounded;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Turns a cap into display text. ArrowAnchor defers to the arrow style, and every other
        /// listed cap has a fixed name. An unlisted cap yields string.Empty, which leaves the cap
        /// line with an empty value.
        /// </summary>
        private static string GetCapString(LineCap cap, ArrowStyle style)
        {
            switch (cap)
            {
                case LineCap.ArrowAnchor:
                    return GetCapStringForArrow(style);
                case LineCap.Flat:
                    return Resources.LineCapFlat;
                case LineCap.Round:
                    return Resources.LineCapRound;
                case LineCap.RoundAnchor:
                    return Resources.LineCapRoundAnchor;
                case LineCap.SquareAnchor:
                    return Resources.LineCapSquareAnchor;
                case LineCap.DiamondAnchor:
                    return Resources.LineCapDiamondAnchor;
                case LineCap.TArrow:
                    return Resources.LineCapTArrow;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Names the pen tip shape for the Pen tooltip; an unlisted shape yields string.Empty.
        /// </summary>
        private static string GetPenShapeString(PenShape shape)
        {
            switch (shape)
            {
                case PenShape.PenRound:
                    return Resources.PenShapeRound;
                case PenShape.PenSquare:
                    return Resources.PenShapeSquare;
                case PenShape.PenHorizontal:
                    return Resources.PenShapeHorizontal;
                case PenShape.PenVertical:
                    return Resources.PenShapeVertical;
                case PenShape.PenLeftSlash:
                    return Resources.PenShapeLeftSlash;
                case PenShape.PenRightSlash:
                    return Resources.PenShapeRightSlash;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Names a dash pattern. It is shared by the Arrow, Line and Shape tooltips; an unlisted
        /// pattern gives an empty style value.
        /// </summary>
        private static string GetDashString(LineDash dash)
        {
            switch (dash)
            {
                case LineDash.Solid:
                    return Resources.LineSolid;
                case LineDash.Dash:
                    return Resources.LineDash;
                case LineDash.Dot:
                    return Resources.LineDot;
                case LineDash.DashDot:
                    return Resources.LineDashDot;
                case LineDash.DashDotDot:
                    return Resources.LineDashDotDot;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Names the shape used by both the Shape and Magnify tooltips; an unlisted shape yields
        /// string.Empty.
        /// </summary>
        private static string GetShapeString(ShapeShape shape)
        {
            switch (shape)
            {
                case ShapeShape.Ellipse:
                    return Resources.ShapeEllipse;
                case ShapeShape.Rectangle:
                    return Resources.ShapeRectangle;
                case ShapeShape.Polygon:
                    return Resources.ShapePolygon;
                case ShapeShape.RoundedRectangle:
                    return Resources.ShapeRoundedRect;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Names the Step marker style. Pointed variants have their own strings, and an unlisted
        /// style yields string.Empty.
        /// </summary>
        private static string GetStampShapeString(StepStyle style)
        {
            switch (style)
            {
                case StepStyle.NSCircle:
                    return Resources.StepCircle;
                case StepStyle.NSSquare:
                    return Resources.StepSquare;
                case StepStyle.NSSquarePointed:
                    return Resources.StepPointedSquare;
                case StepStyle.NSCirclePointed:
                    return Resources.StepPointedCircle;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Public so that other code can reuse the same direction names. It maps all nine compass
        /// and center positions, and any other value yields string.Empty.
        /// </summary>
        public static string GetDirectionString(WPFCommonControls.Direction direction)
        {
            switch (direction)
            {
                case WPFCommonControls.Direction.WC1TopLeft:
                    return Resources.DirectionTopLeft;
                case WPFCommonControls.Direction.WC1Top:
                    return Resources.DirectionTop;
                case WPFCommonControls.Direction.WC1TopRight:
                    return Resources.DirectionTopRight;
                case WPFCommonControls.Direction.WC1Left:
                    return Resources.DirectionLeft;
                case WPFCommonControls.Direction.WC1Center:
                    return Resources.DirectionCenter;
                case WPFCommonControls.Direction.WC1Right:
                    return Resources.DirectionRight;
                case WPFCommonControls.Direction.WC1BottomLeft:
                    return Resources.DirectionBottomLeft;
                case WPFCommonControls.Direction.WC1Bottom:
                    return Resources.DirectionBottom;
                case WPFCommonControls.Direction.WC1BottomRight:
                    return Resources.DirectionBottomRight;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Flat and Round caps have no separate size, so IsConsistent compares arrow start and end
        /// widths only for the other caps.
        /// </summary>
        private static bool IsCapStyleSizable(LineCap capStyle)
        {
            return capStyle != LineCap.Flat && capStyle != LineCap.Round;
        }

        /// <summary>
        /// Reports whether two property sets describe the same effective settings for the same
        /// tool. It compares only the properties that the tool uses, so settings a tool ignores
        /// never cause a mismatch. It returns false at the first difference. Tools with no case in
        /// either switch pass as soon as the ToolMode values match.
        /// </summary>
        public static bool IsConsistent(this IPaintProperties props, IPaintProperties other)
        {
            //If either one is null, they don't match.
            if (props == null || other == null)
            {
                return false;
            }

            //If the tool are not the same, the properties are not compatible.
            if (props.ToolMode != other.ToolMode)
            {
                // A different ToolMode ends the check before any per-tool comparison, so the
                // switches below can assume both sides use the same tool.
                return false;
            }

            //Check the shadows for all effects that use them.
            switch (props.ToolMode)
            {
                // These seven tools draw drop shadows and share this comparison. Eraser,
                // Highlight, Fill and the other tools skip it entirely.
                case ToolMode.Callouts:
                case ToolMode.Arrow:
                case ToolMode.Line:
                case ToolMode.Text:
                case ToolMode.Step:
                case ToolMode.Pen:
                case ToolMode.Shape:
                    {
                        if (props.DropShadowEnabled != other.DropShadowEnabled)
                        {
                            return false;
                        }

                        // Shadow details are compared only when the shadow is on. Two sets with
                        // shadows off match even if their stored direction, color, blur or opacity
                        // differ.
                        if (props.DropShadowEnabled)
                        {

                            if (props.ShadowDirectionX != other.ShadowDirectionX)
                            {
                                return false;
                            }

                            if (props.ShadowDirectionY != other.ShadowDirectionY)
                            {
                                return false;
                            }

                            // WPF's Color.AreClose compares the color channels within a small
                            // tolerance, so tiny floating-point differences in a color do not
                            // count as a mismatch.
                            if (!Color.AreClose(props.ShadowColor, other.ShadowColor))
                            {
                                return false;
                            }

                            if (props.ShadowBlur != other.ShadowBlur)
                            {
                                return false;
                            }

                            if (props.ShadowOpacity != other.ShadowOpacity)
                            {
                                return false;
                            }
                        }

                        // Leaving this switch passes control to the second switch. A shadow match
                        // is needed, but it does not settle the result on its own.
                        break;
                    }
            }

            //Make sure the the rest of the properties are the same.
            switch (props.ToolMode)
            {
                // Line compares opacity, width, color, both caps, dash, curve type and
                // antialiasing.
                case ToolMode.Line:
                    {
                        if (props.Opacity != other.Opacity)
                        {
                            return false;
                        }
                        // float.Epsilon is the smallest positive float, so this check treats
                        // almost any difference in width as a mismatch.
                        if (Math.Abs(props.StrokeWidth - other.StrokeWidth) > float.Epsilon)
                        {
                            return false;
                        }
                        if (!Color.AreClose(props.ForegroundColor, other.ForegroundColor))
                        {
                            return false;
                        }
                        if (props.LineStartCap != other.LineStartCap)
                        {
                            return false;
                        }
                        if (props.LineEndCap != other.LineEndCap)
                        {
                            return false;
                        }
                        if (props.LineDash != other.LineDash)
                        {
                            return false;
                        }
                        if (props.LineType != other.LineType)
                        {
                            return false;
                        }
                        if (props.Antialiasing != other.Antialiasing)
                        {
                            return false;
                        }
                        break;
                    }
                case ToolMode.Arrow:
                    {
                        if (Math.Abs(props.StrokeWidth - other.StrokeWidth) > float.Epsilon)
                        {
                            return false;
                        }
                        if (!Color.AreClose(props.ForegroundColor, other.ForegroundColor))
                        {
                            return false;
                        }
                        if (props.ArrowStartCap != other.ArrowStartCap)
                        {
                            return false;
                        }
                        if (props.ArrowEndCap != other.ArrowEndCap)
                        {
                            return false;
                        }
                        // The start caps are already known to be equal at this point, so testing
                        // only this side's cap decides sizability for both. Width is compared only
                        // when the cap can be sized, for example an ArrowAnchor cap but not a Flat
                        // one.
                        if (IsCapStyleSizable(props.ArrowStartCap) && (Math.Abs(props.ArrowStartWidth - other.ArrowStartWidth) > float.Epsilon))
                        {
                            return false;
                        }
                        if (IsCapStyleSizable(props.ArrowEndCap) && (Math.Abs(props.ArrowEndWidth - other.ArrowEndWidth) > float.Epsilon))
                        {
                            return false;
                        }
                        if (props.ArrowDash != other.ArrowDash)
                        {
                            return false;
                        }
                        if (props.ArrowType != other.ArrowType)
                        {
                            return false;
                        }
                        if (props.Antialiasing != other.Antialiasing)
                        {
                            return false;
                        }
                        if (props.Opacity != other.Opacity)
                        {
                            return false;
                        }
                        // The arrowhead style matters only for an ArrowAnchor cap. With any other
                        // cap, differing ArrowStyleStart values still match.
                        if (props.ArrowStartCap == LineCap.ArrowAnchor)
                        {
                            if (props.ArrowStyleStart != other.ArrowStyleStart)
                            {
                                return false;
                            }
                        }
                        if (props.ArrowEndCap == LineCap.ArrowAnchor)
                        {
                            if (props.ArrowStyleEnd != other.ArrowStyleEnd)
                            {
                                return false;
                            }
                        }
                        break;
                    }
                // Magic wand compares the global-color flag, tolerance and fill type. The fill
                // preset is compared only when the fill type is BGFAutoFill, so presets under any
                // other fill type are ignored.
                case ToolMode.MagicWand:
                    {
                        if (props.GlobalColorSelection != other.GlobalColorSelection)
                        {
                            return false;
                        }
                        if (props.SelectionMagicWandTolerance != other.SelectionMagicWandTolerance)
                        {
                            return false;
                        }
                        if (props.SelectionFillType != other.SelectionFillType)
                        {
                            return false;
                        }
                        if (props.SelectionFillType == SelectionFillOptions.BGFAutoFill && props.SelectionFillPreset != other.SelectionFillPreset)
                        {
                            return false;
                        }
                        break;
                    }
                // Selection compares shape, lasso mode, fill type and magic lasso tolerance. The
                // fill preset is checked only under BGFAutoFill, as for the magic wand.
                case ToolMode.Selection:
                    {
                        if (props.SelectionToolShape != other.SelectionToolShape)
                        {
                            return false;
                        }
                        if (props.IsLassoMode != other.IsLassoMode)
                        {
                            return false;
                        }
                        if (props.SelectionFillType != other.SelectionFillType)
                        {
                            return false;
                        }
                        if (props.SelectionMagicLassoTolerance != other.SelectionMagicLassoTolerance)
                        {
                            return false;
                        }
                        if (props.SelectionFillType == SelectionFillOptions.BGFAutoFill && props.SelectionFillPreset != other.SelectionFillPreset)
                        {
                            return false;
                        }
                        break;
                    }
                // Pen compares width, color, antialiasing, opacity, tip shape and smoothing;
                // shadows have already been checked above.
                case ToolMode.Pen:
                    {
                        if (Math.Abs(props.StrokeWidth - other.StrokeWidth) > float.Epsilon)
                        {
                            return false;
                        }
                        if (!Color.AreClose(props.ForegroundColor, other.ForegroundColor))
                        {
                            return false;
                        }
                        if (props.Antialiasing != other.Antialiasing)
                        {
                            return false;
                        }
                        if (props.Opacity != other.Opacity)
                        {
                            return false;
                        }
                        if (props.PenShape != other.PenShape)
                        {
                            return false;
                        }
                        if (props.PenSmoothing != other.PenSmoothing)
                        {
                            return false;
                        }
                        break;
                    }
                // The Eraser is compared on width and opacity only.
                case ToolMode.Eraser:
                    {
                        if (Math.Abs(props.StrokeWidth - other.StrokeWidth) > float.Epsilon)
                        {
                            return false;
                        }
                        if (props.Opacity != other.Opacity)
                        {
                            return false;
                        }
                        break;
                    }
                // Shape compares both colors, width, antialiasing, opacity, shape and dash, after
                // the shared shadow check.
                case ToolMode.Shape:
                    {
                        if (Math.Abs(props.StrokeWidth - other.StrokeWidth) > float.Epsilon)
                        {
                            return false;
                        }
                        if (!Color.AreClose(props.ForegroundColor, other.ForegroundColor))
                        {
                            return false;
                        }
                        if (!Color.AreClose(props.BackgroundColor, other.BackgroundColor))
                        {
                            return false;
                        }
                        if (props.Antialiasing != other.Antialiasing)
                        {
                            return false;
                        }
                        if (props.Opacity != other.Opacity)
                        {
                            return false;
                        }
                        if (props.ToolShape != other.ToolShape)
                        {
                            return false;
                        }
                        if (props.ShapeDash != other.ShapeDash)
                        {
                            return false;
                        }
                        break;
                    }
                // Callouts combine the shape checks with the full set of text settings. When the
                // callout shape is CTRoundedRectWithArrow, they also compare the arrow settings.
                case ToolMode.Callouts:
                    {
                        if (Math.Abs(props.StrokeWidth - other.StrokeWidth) > float.Epsilon)
                        {
                            return false;
                        }
                        if (!Color.AreClose(props.ForegroundColor, other.ForegroundColor))
                        {
                            return false;
                        }
                        if (!Color.AreClose(props.BackgroundColor, other.BackgroundColor))
                        {
                            return false;
                        }
                        if (props.Antialiasing != other.Antialiasing)
                        {
                            return false;
                        }
                        if (props.Opacity != other.Opacity)
                        {
                            return false;
                        }
                        if (props.CalloutShape != other.CalloutShape)
                        {
                            return false;
                        }
                        if (props.CalloutGradient != other.CalloutGradient)
                        {
                            return false;
                        }
                        if (props.ToolPadding != other.ToolPadding)
                        {
                            return false;
                        }
                        if (Math.Abs(props.FontSize - other.FontSize) > float.Epsilon)
                        {
                            return false;
                        }
                        if (props.FontFamily != other.FontFamily)
                        {
                            return false;
                        }
                        if (props.ToolVerticalAlign != other.ToolVerticalAlign)
                        {
                            return false;
                        }
                        if (props.ToolHorizontalAlign != other.ToolHorizontalAlign)
                        {
                            return false;
                        }
                        if (props.TextSelectionBold != other.TextSelectionBold)
                        {
                            return false;
                        }
                        if (props.TextSelectionItalic != other.TextSelectionItalic)
                        {
                            return false;
                        }
                        if (props.TextSelectionUnderline != other.TextSelectionUnderline)
                        {
                            return false;
                        }
                        if (props.CalloutDash != other.CalloutDash)
                        {
                            return false;
                        }
                        // TailCount is nullable, so two null counts match, while a null count
                        // against any value, even 0, is a mismatch.
                        if (props.TailCount != other.TailCount)
                        {
                            return false;
                        }
                        if (!Color.AreClose(props.TextSelectionColor, other.TextSelectionColor))
                        {
                            return false;
                        }
                        // The arrow settings count only for the rounded-rectangle-with-arrow
                        // shape. For any other callout shape they are ignored.
                        if (props.CalloutShape == CalloutShape.CTRoundedRectWithArrow)
                        {
                            // ArrowColor is compared with != here, an exact comparison, rather
                            // than the Color.AreClose tolerance used for the other colors.
                            if (props.ArrowColor != other.ArrowColor)
                            {
                                return false;
                            }
                            if (Math.Abs(props.ArrowWidth - other.ArrowWidth) > float.Epsilon)
                            {
                                return false;
                            }
                            if (props.ArrowStartCap != other.ArrowStartCap)
                            {
                                return false;
                            }
                            if (props.ArrowEndCap != other.ArrowEndCap)
                            {
                                return false;
                            }
                            // Unlike the Arrow tool, these widths are compared whatever the cap,
                            // so a Flat cap with a different stored width is still a mismatch.
                            if (Math.Abs(props.ArrowStartWidth - other.ArrowStartWidth) > float.Epsilon)
                            {
                                return false;
                            }
                            if (Math.Abs(props.ArrowEndWidth - other.ArrowEndWidth) > float.Epsilon)
                            {
                                return false;
                            }
                            if (props.ArrowDash != other.ArrowDash)
                            {
                                return false;
                            }
                            if (props.ArrowType != other.ArrowType)
                            {
                                return false;
                            }
                            // As with the Arrow tool, the arrowhead style is compared only for
                            // caps that are ArrowAnchor.
                            if (props.ArrowStartCap == LineCap.ArrowAnchor)
                            {
                                if (props.ArrowStyleStart != other.ArrowStyleStart)
                                {
                                    return false;
                                }
                            }
                            if (props.ArrowEndCap == LineCap.ArrowAnchor)
                            {
                                if (props.ArrowStyleEnd != other.ArrowStyleEnd)
                                {
                                    return false;
                                }
                            }
                        }
                        break;
                    }
                // Text compares rendering, padding, font, alignment, style flags, text color and
                // outline. ForegroundColor and BackgroundColor are not part of this case.
                case ToolMode.Text:
                    {
                        if (props.Antialiasing != other.Antialiasing)
                        {
                            return false;
                        }
                        if (props.Opacity != other.Opacity)
                        {
                            return false;
                        }
                        if (props.ToolPadding != other.ToolPadding)
                        {
                            return false;
                        }
                        if (Math.Abs(props.FontSize - other.FontSize) > float.Epsilon)
                        {
                            return false;
                        }
                        if (props.FontFamily != other.FontFamily)
                        {
                            return false;
                        }
                        if (props.ToolVerticalAlign != other.ToolVerticalAlign)
                        {
                            return false;
                        }
                        if (props.ToolHorizontalAlign != other.ToolHorizontalAlign)
                        {
                            return false;
                        }
                        if (props.TextSelectionBold != other.TextSelectionBold)
                        {
                            return false;
                        }
                        if (props.TextSelectionItalic != other.TextSelectionItalic)
                        {
                            return false;
                        }
                        if (props.TextSelectionUnderline != other.TextSelectionUnderline)
                        {
                            return false;
                        }
                        if (!Color.AreClose(props.TextSelectionColor, other.TextSelectionColor))
                        {
                            return false;
                        }
                        // Each flag is true when that side draws no visible outline, because its
                        // alpha or its width is 0. For example, alpha 0 with width 3 and alpha 255
                        // with width 0 both give true.
                        bool tool1TextOutline = props.TextOutlineColor.A == 0 || props.TextOutlineWidth == 0;
                        bool tool2TextOutline = other.TextOutlineColor.A == 0 || other.TextOutlineWidth == 0;
                        // A visible outline against an invisible one is a mismatch. Two invisible
                        // outlines match whatever their stored color or width.
                        if (tool1TextOutline != tool2TextOutline)
                        {
                            return false;
                        }
                        // Color and width are compared only when both outlines are visible. Both
                        // flags are equal by this point, so checking one flag is enough.
                        if (!tool1TextOutline)
                        {
                            if (!Color.AreClose(props.TextOutlineColor, other.TextOutlineColor))
                            {
                                return false;
                            }
                            if (Math.Abs(props.TextOutlineWidth - other.TextOutlineWidth) > float.Epsilon)
                            {
                                return false;
                            }
                        }
                        break;
                    }
                // Highlight is compared on BackgroundColor and opacity only.
                case ToolMode.Highlight:
                    {
                        if (!Color.AreClose(props.BackgroundColor, other.BackgroundColor))
                        {
                            return false;
                        }
                        if (props.Opacity != other.Opacity)
                        {
                            return false;
                        }
                        break;
                    }
                // Fill compares its color, opacity and color tolerance.
                case ToolMode.Fill:
                    {
                        if (!Color.AreClose(props.BackgroundColor, other.BackgroundColor))
                        {
                            return false;
                        }
                        if (props.Opacity != other.Opacity)
                        {
                            return false;
                        }
                        if (props.Tolerance != other.Tolerance)
                        {
                            return false;
                        }
                        break;
                    }
                // Step compares both colors, marker style, sequence type and opacity; the shadow
                // was checked in the first switch.
                case ToolMode.Step:
                    {
                        if (!Color.AreClose(props.ForegroundColor, other.ForegroundColor))
                        {
                            return false;
                        }
                        if (!Color.AreClose(props.BackgroundColor, other.BackgroundColor))
                        {
                            return false;
                        }
                        if (props.StepStyle != other.StepStyle)
                        {
                            return false;
                        }
                        if (props.StepSequenceType != other.StepSequenceType)
                        {
                            return false;
                        }
                        if (props.Opacity != other.Opacity)
                        {
                            return false;
                        }
                        break;
                    }
                // Stamps match when the full StampFile strings are equal, compared as ordinal
                // strings, so two paths that differ only in case do not match.
                case ToolMode.Stamp:
                    {
                        if (props.StampFile != other.StampFile)
                        {
                            return false;
                        }
                        break;
                    }
                // Blur compares intensity with the same float.Epsilon test and then the blur type.
                case ToolMode.Blur:
                    {
                        if (Math.Abs(props.BlurIntensity - other.BlurIntensity) > float.Epsilon)
                        {
                            return false;
                        }
                        if (props.BlurType != other.BlurType)
                        {
                            return false;
                        }
                        break;
                    }
                // A cut-out is defined entirely by its style, so that is the only setting
                // compared.
                case ToolMode.CutOut:
                    {
                        if (props.CutOutStyle != other.CutOutStyle)
                        {
                            return false;
                        }
                        break;
                    }
                // Magnify compares border color, width, scale, shape and the offset flag.
                case ToolMode.Magnify:
                    {
                        if (!Color.AreClose(props.ForegroundColor, other.ForegroundColor))
                        {
                            return false;
                        }
                        if (Math.Abs(props.StrokeWidth - other.StrokeWidth) > float.Epsilon)
                        {
                            return false;
                        }
                        if (props.MagnifyScale != other.MagnifyScale)
                        {
                            return false;
                        }
                        if (props.ToolShape != other.ToolShape)
                        {
                            return false;
                        }
                        if (props.MagnifyIsOffset != other.MagnifyIsOffset)
                        {
                            return false;
                        }
                        break;
                    }
                // SimplifiedUI compares the shape, text height, line spacing, file, folder and
                // color index exactly before it looks at colors.
                case ToolMode.SimplifiedUI:
                    {
                        if (props.SimplifyShape != other.SimplifyShape)
                        {
                            return false;
                        }
                        if (props.SimplifyTextHeight != other.SimplifyTextHeight)
                        {
                            return false;
                        }
                        if (props.SimplifyLineSpacing != other.SimplifyLineSpacing)
                        {
                            return false;
                        }
                        if (props.SimplifyFile != other.SimplifyFile)
                        {
                            return false;
                        }
                        if (props.SimplifyFolder != other.SimplifyFolder)
                        {
                            return false;
                        }
                        if (props.SimplifyColorIndex != other.SimplifyColorIndex)
                        {
                            return false;
                        }

                        //Check the foregroud color only if it has text.
                        if (props.SimplifyShape == SimplifyShape.TextLeft ||
                            props.SimplifyShape == SimplifyShape.TextCenter ||
                            props.SimplifyShape == SimplifyShape.TextRight)
                        {
                            // ForegroundColor is compared only for the three text shapes. For any
                            // other SimplifyShape, differing foreground colors still match.
                            if (!Color.AreClose(props.ForegroundColor, other.ForegroundColor))
                            {
                                return false;
                            }
                        }

                        // The background color is compared for every SimplifiedUI shape.
                        if (!Color.AreClose(props.BackgroundColor, other.BackgroundColor))
                        {
                            return false;
                        }
                        break;
                    }
                // Cursor compares colors, the background flag, opacity, width, icon flag, scale,
                // highlight size and cursor type.
                case ToolMode.Cursor:
                    {
                        if (!Color.AreClose(props.ForegroundColor, other.ForegroundColor))
                        {
                            return false;
                        }
                        if (!Color.AreClose(props.BackgroundColor, other.BackgroundColor))
                        {
                            return false;
                        }
                        if (props.HasBackground != other.HasBackground)
                        {
                            return false;
                        }
                        if (props.Opacity != other.Opacity)
                        {
                            return false;
                        }
                        if (Math.Abs(props.StrokeWidth - other.StrokeWidth) > float.Epsilon)
                        {
                            return false;
                        }
                        if (props.HasCursorIcon != other.HasCursorIcon)
                        {
                            return false;
                        }
                        // Cursor scale and highlight size use the same float.Epsilon test as
                        // widths, so nearly any difference counts as a mismatch.
                        if (Math.Abs(props.CursorScale - other.CursorScale) > float.Epsilon)
                        {
                            return false;
                        }
                        if (Math.Abs(props.CursorHighlightSize - other.CursorHighlightSize) > float.Epsilon)
                        {
                            return false;
                        }
                        if (props.CursorType != other.CursorType)
                        {
                            return false;
                        }
                        // Leaving this case, or having no case at all, leads to the final true
                        // result, since every mismatch has already returned false.
                        break;
                    }
            }

            //No differences found, return true.
            return true;
        }
    }
}
