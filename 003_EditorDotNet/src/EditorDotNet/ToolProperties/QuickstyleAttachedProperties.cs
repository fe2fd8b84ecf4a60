/*
 * Registers WPF attached properties so any DependencyObject can carry glyph stroke settings, a
 * tail count and a quickstyle flag. Each property is paired with the static Get/Set accessors that
 * WPF requires for XAML attached-property syntax. An element that never sets a value reads the
 * default from the property metadata.
 */
using System.Windows;
using System.Windows.Media;

namespace EditorDotNet.ToolProperties
{
    internal sealed class QuickstyleAttachedProperties : DependencyObject
    {
        /// <summary>
        /// An element without its own value reads 2.0.
        /// </summary>
        public static readonly DependencyProperty GlyphStrokeWidthProperty =
            DependencyProperty.RegisterAttached(
            "GlyphStrokeWidth",
            typeof(double),
            typeof(QuickstyleAttachedProperties),
            new FrameworkPropertyMetadata(2.0)
        );
        public static double GetGlyphStrokeWidth(DependencyObject d) => (double)d.GetValue(GlyphStrokeWidthProperty);
        public static void SetGlyphStrokeWidth(DependencyObject d, double value) => d.SetValue(GlyphStrokeWidthProperty, value);

        /// <summary>
        /// The default is an empty DoubleCollection, so an unset element reads an empty dash array
        /// rather than null.
        /// </summary>
        public static readonly DependencyProperty GlyphStrokeDashArrayProperty =
            DependencyProperty.RegisterAttached(
            "GlyphStrokeDashArray",
            typeof(DoubleCollection),
            typeof(QuickstyleAttachedProperties),
            new FrameworkPropertyMetadata(new DoubleCollection())
        );
        public static DoubleCollection GetGlyphStrokeDashArray(DependencyObject d) => (DoubleCollection)d.GetValue(GlyphStrokeDashArrayProperty);
        public static void SetGlyphStrokeDashArray(DependencyObject d, DoubleCollection value) => d.SetValue(GlyphStrokeDashArrayProperty, value);

        /// <summary>
        /// An unset element reports a tail count of 1.
        /// </summary>
        public static readonly DependencyProperty GlyphTailCountProperty =
            DependencyProperty.RegisterAttached(
            "GlyphTailCount",
            typeof(int),
            typeof(QuickstyleAttachedProperties),
            new FrameworkPropertyMetadata(1)
        );

        public static int GetGlyphTailCount(DependencyObject d) => (int)d.GetValue(GlyphTailCountProperty);
        public static void SetGlyphTailCount(DependencyObject d, int value) => d.SetValue(GlyphTailCountProperty, value);

        /// <summary>
        /// Elements never marked read false, so only explicitly flagged objects count as
        /// quickstyle.
        /// </summary>
        public static readonly DependencyProperty GlyphIsQuickstyleProperty =
            DependencyProperty.RegisterAttached(
            "GlyphIsQuickstyle",
            typeof(bool),
            typeof(QuickstyleAttachedProperties),
            new FrameworkPropertyMetadata(false)
        );

        public static bool GetGlyphIsQuickstyle(DependencyObject d) => (bool)d.GetValue(GlyphIsQuickstyleProperty);
        public static void SetGlyphIsQuickstyle(DependencyObject d, bool value) => d.SetValue(GlyphIsQuickstyleProperty, value);
    }
}
