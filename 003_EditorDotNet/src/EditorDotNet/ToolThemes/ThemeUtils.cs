/*
 * Helpers that normalize, migrate and regenerate a tool theme's quick styles. Loaded theme data
 * can be clamped into valid ranges, given default callout tail counts, and have arrow styles
 * without arrowheads converted to line styles. UpdateQuickStylesForTheme remaps default styles
 * from an old color list to the theme's current colors, recoloring them through
 * ToolThemeGenerator, and falls back to full regeneration when nothing results.
 * QuickstyleToolColor decides which color of a style identifies it in that mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using EditorDotNet.ToolProperties;
using EditorDotNet.Utils;
using TechSmith.DependencyInjection;
using ToolsManager;

namespace EditorDotNet.ToolThemes
{
    public static class ThemeUtils
    {
        /// <summary>
        /// Clamps each style in place: arrow start and end widths to 1..10 and stroke width to
        /// 1..50, so a stroke of 0 becomes 1 and 80 becomes 50. A null theme or style list is a
        /// no-op.
        /// </summary>
        public static void EnforcePaintPropertyRanges(ToolThemeDataVm dataVm)
        {
            var styles = dataVm?.QuickStyles;
            if (styles == null)
            {
                return;
            }

            foreach (PaintPropertiesVm quickStyle  in styles)
            {
                if (quickStyle.ArrowStartWidth < 1)
                {
                    quickStyle.ArrowStartWidth = 1;
                }

                if (quickStyle.ArrowStartWidth > 10)
                {
                    quickStyle.ArrowStartWidth = 10;
                }

                if (quickStyle.ArrowEndWidth < 1)
                {
                    quickStyle.ArrowEndWidth = 1;
                }

                if (quickStyle.ArrowEndWidth > 10)
                {
                    quickStyle.ArrowEndWidth = 10;
                }
                
                if (quickStyle.StrokeWidth < 1)
                {
                    quickStyle.StrokeWidth = 1;
                }

                if (quickStyle.StrokeWidth > 50)
                {
                    quickStyle.StrokeWidth = 50;
                }
            }
        }

        public static void SetCalloutTailCountIfNotInitialized(ToolThemeDataVm dataVm)
        {
            if (dataVm?.QuickStyles == null)
            {
                return;
            }

            for (int i = 0; i < dataVm.QuickStyles.Count; i++)
            {
                PaintPropertiesVm properties = dataVm.QuickStyles[i];
                SetCalloutTailCountIfNotInitialized(properties);
                // The per-item overload changes the object itself; this write-back puts the same
                // reference at the same index.
                dataVm.QuickStyles[i] = properties;
            }
        }

        /// <summary>
        /// Turns Arrow-mode styles where neither end resolves to an arrowhead into Line-mode
        /// styles, carrying over the arrow caps and dash; a null style fails the filter and is
        /// skipped.
        /// </summary>
        public static void MigrateThemeFromMac(ToolThemeDataVm dataVm)
        {
            if (dataVm?.QuickStyles == null)
            {
                return;
            }

            foreach (var arrowStyleToSwap in
                     dataVm.QuickStyles.Where(qs => qs?.ToolMode == ToolMode.Arrow
                                                 && !IsArrow(qs.ArrowStart)
                                                 && !IsArrow(qs.ArrowEnd)))
            {
                arrowStyleToSwap.ToolMode     = ToolMode.Line;
                arrowStyleToSwap.LineStartCap = arrowStyleToSwap.ArrowStartCap;
                arrowStyleToSwap.LineEndCap   = arrowStyleToSwap.ArrowEndCap;
                arrowStyleToSwap.LineDash     = arrowStyleToSwap.ArrowDash;
            }
        }

        /// <summary>
        /// Only callout or text styles with no tail count are changed: the listed shapes start with
        /// one tail and every other shape starts with zero. CTBalloon8 is accepted by
        /// CalloutShapeAllowsTails but is not listed here, so it starts at zero.
        /// </summary>
        public static void SetCalloutTailCountIfNotInitialized(PaintPropertiesVm? item)
        {
            if ((item?.ToolMode == ToolMode.Callouts && item.TailCount == null)
             || (item?.ToolMode == ToolMode.Text && item.TailCount == null))
            {
                item.TailCount = item.CalloutShape switch
                {
                    CalloutShape.CTBalloon1             => 1,
                    CalloutShape.CTBalloon2             => 1,
                    CalloutShape.CTBalloon3             => 1,
                    CalloutShape.CTBalloon11            => 1,
                    CalloutShape.CTBalloon12            => 1,
                    CalloutShape.CTBasicSpeechBubble1   => 1,
                    CalloutShape.CTBasicSpeechBubble2   => 1,
                    CalloutShape.CTBasicThoughtBubble1  => 1,
                    CalloutShape.CTBasicThoughtBubble2  => 1,
                    CalloutShape.CTRoundedRectWithArrow => 1,
                    _                                   => 0
                };
            }
        }

        public static bool CalloutShapeAllowsTails(CalloutShape c)
        {
            return c switch
            {
                CalloutShape.CTBalloon1 => true,
                CalloutShape.CTBalloon2 => true,
                CalloutShape.CTBalloon3 => true,
                CalloutShape.CTBalloon8 => true,
                CalloutShape.CTBalloon11 => true,
                CalloutShape.CTBalloon12 => true,
                CalloutShape.CTBasicSpeechBubble1 => true,
                CalloutShape.CTBasicSpeechBubble2 => true,
                CalloutShape.CTBasicThoughtBubble1 => true,
                CalloutShape.CTBasicThoughtBubble2 => true,
                CalloutShape.CTRoundedRectWithArrow => true,
                _ => false
            };
        }

        /// <summary>
        /// Makes one recolored style per color, in color order. A null template or color sequence
        /// yields an empty list, which is how UpdateQuickStylesForTheme handles having no pending
        /// default style.
        /// </summary>
        private static List<PaintPropertiesVm> RepeatQuickStyle(PaintPropertiesVm qsCopy,
                                                                IEnumerable<Color> colors,
                                                                string? fontFamily,
                                                                bool? dropShadow)
        {
            var newQuickStyles = new List<PaintPropertiesVm>();
            if (qsCopy == null || colors == null)
            {
                return newQuickStyles;
            }

            foreach (Color color in colors)
            {
                newQuickStyles.Add(RecolorQuickStyle(qsCopy, color, fontFamily, dropShadow));
            }

            return newQuickStyles;
        }

        private static PaintPropertiesVm RecolorQuickStyle(PaintPropertiesVm qs,
                                                           Color         color,
                                                           string?        fontFamily,
                                                           bool?         dropShadow)
        {
            // FontFamily is overwritten even when null, and the result is flagged as default so
            // that later color updates remap it.
            var newQs = new PaintPropertiesVm(qs)
            {
                FontFamily = fontFamily,
                IsDefault  = true
            };

            // A null dropShadow leaves DropShadowEnabled as the constructor set it.
            if (dropShadow != null)
            {
                newQs.DropShadowEnabled = (bool)dropShadow;
            }

            ToolThemeGenerator.GenerateStyle(newQs, color);
            return newQs;
        }

        /// <summary>
        /// Styles are handled in order with a pending template. A default style at old color index
        /// 0 becomes the template, and styles for each theme color beyond oldColors.Count are added
        /// from it before the next index-0 or -1 style and at the end. Example: old [R,G], new
        /// [R2,G2,B2], styles arrow R, arrow G, custom pen give arrow R2, arrow G2, arrow B2, pen.
        /// </summary>
        public static void UpdateQuickStylesForTheme(ToolThemeDataVm    theme,
                                                     IToolThemeManager? themeManager,
                                                     List<Color>        oldColors,
                                                     bool?              dropShadow)
        {
            // Without theme colors the quick styles are left untouched.
            if ((theme.ThemeColors?.Count ?? 0) == 0)
            {
                return;
            }

            List<PaintPropertiesVm> newQuickStyles = new List<PaintPropertiesVm>();
            if (theme.QuickStyles != null && oldColors != null)
            {
                PaintPropertiesVm? defaultQuickStyle = null;
                foreach (PaintPropertiesVm qs in theme.QuickStyles)
                {
                    // Non-default styles, and default ones whose tool color is not in oldColors,
                    // get -1 and are kept unchanged.
                    int colorIndex = qs.IsDefault
                                         ? oldColors.FindIndex(color => color == QuickstyleToolColor(qs))
                                         : -1;

                    // Index 0 or -1 closes the current group, so extra-color styles follow the
                    // group they were made from.
                    if (colorIndex is -1 or 0)
                    {
                        // Start indexing at the oldColors.Count so the user's custom colors are placed
                        // after the standard colors
                        newQuickStyles.AddRange(RepeatQuickStyle(defaultQuickStyle!,
                                                                 theme.ThemeColors.Skip(oldColors.Count),
                                                                 theme.FontFamily,
                                                                 dropShadow));
                        defaultQuickStyle = null;
                    }

                    // A default style whose old index has no counterpart in the new colors falls
                    // through both branches and is dropped.
                    if (colorIndex >= 0 && colorIndex < theme.ThemeColors!.Count)
                    {
                        if (colorIndex == 0)
                        {
                            defaultQuickStyle = qs;
                        }

                        newQuickStyles.Add(RecolorQuickStyle(qs, theme.ThemeColors![colorIndex], theme.FontFamily, dropShadow));
                    }
                    else if (colorIndex == -1)
                    {
                        newQuickStyles.Add(qs);
                    }
                }

                // Special path to ensure custom colors are added. Match Mac
                newQuickStyles.AddRange(RepeatQuickStyle(defaultQuickStyle!,
                                                         theme.ThemeColors.Skip(oldColors.Count),
                                                         theme.FontFamily,
                                                         dropShadow));
            }

            if (newQuickStyles.Count > 0)
            {
                // Duplicates, as judged by QuickStylesComparer, are removed before the list
                // replaces the theme's styles.
                theme.QuickStyles = newQuickStyles.Distinct(new QuickStylesComparer()).ToList();
            }
            else
            {
                // Reached when nothing was produced, for example when QuickStyles or oldColors is
                // null.
                GenerateQuickStylesForTheme(theme, themeManager);
            }
        }

        public static void GenerateQuickStylesForTheme(ToolThemeDataVm theme, IToolThemeManager? themeManager)
        {
            // Generated base styles come first, followed by the theme's existing non-default
            // styles; a null result from the generator becomes an empty list.
            List<PaintPropertiesVm>? newQuickStyles = ToolThemeGenerator.GenerateNewThemeStylesForBase(theme, themeManager) ?? new List<PaintPropertiesVm>();
            if (theme.QuickStyles != null)
            {
                newQuickStyles?.AddRange(theme.QuickStyles.Where(qs => qs != null && !qs.IsDefault));
            }

            theme.QuickStyles = newQuickStyles?.Distinct(new QuickStylesComparer()).ToList();
        }

        /// <summary>
        /// For callouts and shapes the foreground wins unless it is fully transparent, or white
        /// while the background is visible. A white outline on a blue fill yields blue; a white
        /// outline with a transparent fill yields white.
        /// </summary>
        public static Color QuickstyleToolColor(PaintPropertiesVm qs)
        {
            return qs.ToolMode switch
            {
                ToolMode.Callouts or ToolMode.Shape => ( qs.ForegroundColor.A != 0 )
                                                    && ( qs.ForegroundColor != Colors.White || qs.BackgroundColor.A == 0 )
                                                           ? qs.ForegroundColor
                                                           : qs.BackgroundColor,
                ToolMode.Text => qs.TextSelectionColor,
                ToolMode.Highlight or ToolMode.Fill or ToolMode.Step => qs.BackgroundColor,
                _ => qs.ForegroundColor
            };
        }

        public static bool QuickstyleDropShadowMatters(ToolMode toolMode)
        {
            switch (toolMode)
            {
                case ToolMode.Callouts:
                case ToolMode.Pen:
                case ToolMode.Arrow:
                case ToolMode.Shape:
                case ToolMode.Line:
                case ToolMode.Step:
                case ToolMode.Text:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns an empty list when the family is in the cross-platform font list; otherwise
        /// returns the files the resolved helper reports for that family.
        /// </summary>
        public static List<string> GetThemeFontFilePaths(ToolThemeDataVm theme)
        {
            var fontFiles = new List<string>();

            var helpers = Dependency.DependencyContainer.Resolve<IFontFileHelpers>();
            var fonts = helpers.CrossPlatformFontList();
            var hasCrossPlatformFont = fonts.Contains(theme.FontFamily);
            if (hasCrossPlatformFont)
            {
                return fontFiles;
            }

            var newFonts = helpers.GetFontFilesForFamily(theme.FontFamily);
            fontFiles.AddRange(newFonts);

            return fontFiles;
        }

        /// <summary>
        /// Determination of an arrow style.
        /// </summary>
        private static bool IsArrow(ArrowLineEndType type)
        {
            // An end type counts as an arrow only if the cap lookup returns a result whose second
            // element is non-null.
            var mappings      = EndCapMap.GetLineCapAndArrowStyle(type);
            bool mappingExists = mappings != null;
            bool isArrowStyle  = mappings?.Item2 != null;
            return mappingExists && isArrowStyle;
        }
    }
}
