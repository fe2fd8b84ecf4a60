/*
 * Builds a theme's quick styles by taking a list of template styles and producing one recolored
 * copy per theme color for each eligible template. Base and sample entry points differ only in
 * which template list GeneratorStylesLoader supplies and whether the results are marked default.
 * GenerateNewThemeStyles first applies the theme's drop shadow and font to each template, then
 * copies it and hands each copy to GenerateStyle. GenerateStyle picks colors by tool mode and by
 * which color parts are transparent. With 3 eligible templates and 4 theme colors, the result
 * holds 12 styles, grouped by template.
 */
using System;
using System.Collections.Generic;
using SnagitCommonDotNet.Utilities;
using ToolsManager;
using Color = System.Windows.Media.Color;
using Colors = System.Windows.Media.Colors;

namespace EditorDotNet.ToolThemes
{
    public static class ToolThemeGenerator
    {
        public static List<PaintPropertiesVm> GenerateNewThemeStylesForBase(ToolThemeDataVm theme, IToolThemeManager themeManager)
        {
            return GenerateNewThemeStyles(theme, GeneratorStylesLoader.GetBaseQuickStyles(themeManager), false);
        }

        public static List<PaintPropertiesVm> GenerateNewThemeStylesForSamples(ToolThemeDataVm theme, ToolThemeDataVm.SampleSet set, IToolThemeManager themeManager)
        {
            return GenerateNewThemeStyles(theme, GeneratorStylesLoader.GetSampleQuickStyles(themeManager, set), true);
        }


        public static List<PaintPropertiesVm> GenerateNewThemeStyles(ToolThemeDataVm theme, List<PaintPropertiesVm> currentStyles, bool generateSamples = false)
        {
            // Returns null, not an empty list, when the theme, its colors or the template list is
            // missing, or when the theme has no colors.
            if (theme?.ThemeColors == null || currentStyles == null || theme.ThemeColors.Count < 1)
            {
                return null;
            }

            var generatedStyles = new List<PaintPropertiesVm>();

            foreach (var style in currentStyles)
            {
                // Null templates and tool modes that QuickstyleProvider rejects are skipped, so
                // they add nothing to the output.
                if (style == null || !QuickstyleProvider.CanHaveQuickstyles(style.ToolMode))
                {
                    continue;
                }

                if (theme.DropShadow.HasValue)
                {
                    // Only a shadow that is being switched on gets the default downward offset of
                    // 0 by 4; templates that already had a shadow keep their direction.
                    if (!style.DropShadowEnabled && theme.DropShadow.Value)
                    {
                        style.ShadowDirectionEnum = WPFCommonControls.Direction.Down;
                        style.ShadowDirectionX = 0;
                        style.ShadowDirectionY = 4;
                    }

                    style.DropShadowEnabled = theme.DropShadow.Value;
                }

                // These changes are made to the passed-in template itself, before it is copied, so
                // the caller's list is modified too.
                style.FontFamily = theme.FontFamily;

                foreach (var newColor in theme.ThemeColors)
                {
                    // The copy is marked default for base styles and not default for samples.
                    var colorStyle = new PaintPropertiesVm(style) { IsDefault = !generateSamples };
                    GenerateStyle(colorStyle, newColor);
                    generatedStyles.Add(colorStyle);
                }
            }

            return generatedStyles;
        }

        public static void GenerateStyle(PaintPropertiesVm style, Color newThemeColor)
        {
            if (style == null)
            {
                return;
            }

            switch (style.ToolMode)
            {
                case ToolMode.Callouts:
                    // An alpha of zero means the callout's foreground is transparent. In that case
                    // the theme color becomes the fill, and the text gets a contrasting color
                    // instead.
                    if (style.ForegroundColor.A != 0)
                    {
                        style.ForegroundColor = newThemeColor;
                        style.BackgroundColor = Colors.White;
                        style.TextSelectionColor = Colors.Black;
                    }
                    else
                    {
                        style.BackgroundColor = newThemeColor;
                        style.TextSelectionColor = ContrastColor.GetContrastingColor(newThemeColor);
                    }

                    style.ArrowColor = newThemeColor;
                    break;
                case ToolMode.Text:
                    style.TextOutlineColor = ContrastColor.GetContrastingColor(newThemeColor);
                    style.TextSelectionColor = newThemeColor;
                    break;
                case ToolMode.Step:
                    style.BackgroundColor = newThemeColor;
                    style.ForegroundColor = ContrastColor.GetContrastingColor(newThemeColor);
                    break;
                case ToolMode.Shape:
                    // Only parts that are not fully transparent are recolored. An outline-only
                    // shape gets the theme color on its border, while a filled shape gets the
                    // theme color inside and a contrasting border.
                    if (style.ForegroundColor.A != 0)
                    {
                        style.ForegroundColor = style.BackgroundColor.A == 0 ? newThemeColor : ContrastColor.GetContrastingColor(newThemeColor);
                    }

                    if (style.BackgroundColor.A != 0)
                    {
                        style.BackgroundColor = newThemeColor;
                    }

                    break;
                default:
                    style.ForegroundColor = newThemeColor;
                    style.BackgroundColor = newThemeColor;
                    break;
            }
        }
    }
}
