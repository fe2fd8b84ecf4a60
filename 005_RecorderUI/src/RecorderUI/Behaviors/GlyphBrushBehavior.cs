using RecorderUI.Utilities;
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using System.Windows.Media;

namespace RecorderUI.Behaviors
{
    /// <summary>
    /// A mechanism for changing glyph colors when a button is hovered or disabled.
    /// </summary>
    /// <remarks>
    /// I tried to do this in XAML, but actually had to go with the code behind solution (or a different
    /// behavior class, one per button) because of how specific this needs to be for each button.
    /// Some buttons have no hover color (close), some have no disabled color (most), some have one extra glyph.
    /// Making the bindings robust for all of the possible situations just didn't seem worthwhile.
    /// </remarks>
    class GlyphBrushBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty GlyphBrushProperty =
            DependencyProperty.RegisterAttached("GlyphBrush", typeof(Brush), typeof(GlyphBrushBehavior), new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.Inherits));
        
        public static Brush GetGlyphBrush(DependencyObject d)
        {
            return d.GetValue<Brush>(GlyphBrushProperty);
        }
        public static void SetGlyphBrush(DependencyObject d, Brush value)
        {
            d.SetValue(GlyphBrushProperty, value);
        }

        public static readonly DependencyProperty DefaultBrushProperty =
            DependencyProperty.Register("DefaultBrush", typeof(Brush), typeof(GlyphBrushBehavior), new PropertyMetadata(null, DefaultBrushChanged));
        public Brush DefaultBrush
        {
            get { return (Brush)GetValue(DefaultBrushProperty); }
            set { SetValue(DefaultBrushProperty, value); }
        }
        private static void DefaultBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as GlyphBrushBehavior)?.DefaultBrushChanged();
        }
        /// <summary>
        /// If we're not moused over or disabled, set the glyph to the right color.
        /// </summary>
        /// <remarks>
        /// Whenever this change happens, we always want it to happen for buttons, since we ignored it while moused over.
        /// (i.e. just feel free to change the default, it'll always work out later once you've moused off).
        /// It never has to happen for buttons though, since it will apply to all of them, so IsEnabled and IsMouseOver are safe tests.
        /// </remarks>
        private void DefaultBrushChanged()
        {
            if (AssociatedObject?.IsMouseOver == false)
            {
                if (AssociatedObject?.IsEnabled ?? false)
                {
                    AssociatedObject.SetValue(GlyphBrushProperty, DefaultBrush);
                }
            }
        }

        public static readonly DependencyProperty HoverBrushProperty =
            DependencyProperty.Register("HoverBrush", typeof(Brush), typeof(GlyphBrushBehavior), new PropertyMetadata(null));
        public Brush HoverBrush
        {
            get { return (Brush)GetValue(HoverBrushProperty); }
            set { SetValue(HoverBrushProperty, value); }
        }

        public static readonly DependencyProperty DisabledBrushProperty =
            DependencyProperty.Register("DisabledBrush", typeof(Brush), typeof(GlyphBrushBehavior), new PropertyMetadata(null, DisabledBrushChanged));
        public Brush DisabledBrush
        {
            get { return (Brush)GetValue(DisabledBrushProperty); }
            set { SetValue(DisabledBrushProperty, value); }
        }
        /// <summary>
        /// When disabled brush changes, set to disabled brush (if we're disabled).
        /// </summary>
        private static void DisabledBrushChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as GlyphBrushBehavior)?.DisabledBrushChanged();
        }
        private void DisabledBrushChanged()
        {
            if (AssociatedObject?.IsEnabled == false)
            {
                AssociatedObject.SetValue(GlyphBrushProperty, DisabledBrush ?? DefaultBrush);
            }
        }

        protected override void OnAttached()
        {
            if (AssociatedObject == null) { return; }
            AssociatedObject.MouseEnter += AssociatedObject_MouseEnter;
            AssociatedObject.MouseLeave += AssociatedObject_MouseLeave;
            AssociatedObject.IsEnabledChanged += AssociatedObject_IsEnabledChanged;
            // initial state
            AssociatedObject.SetValue(GlyphBrushProperty, DefaultBrush);
            if (!(AssociatedObject.IsEnabled))
            {
                AssociatedObject.SetValue(GlyphBrushProperty, DisabledBrush ?? DefaultBrush);
            }
        }

        protected override void OnDetaching()
        {
            AssociatedObject.MouseEnter -= AssociatedObject_MouseEnter;
            AssociatedObject.MouseLeave -= AssociatedObject_MouseLeave;
            AssociatedObject.IsEnabledChanged -= AssociatedObject_IsEnabledChanged;
        }

        private void AssociatedObject_MouseEnter(object sender, MouseEventArgs e)
        {
            if (AssociatedObject?.IsEnabled ?? false)
            {
                AssociatedObject?.SetValue(GlyphBrushProperty, HoverBrush ?? DefaultBrush);
            }
        }

        private void AssociatedObject_MouseLeave(object sender, MouseEventArgs e)
        {
            if (AssociatedObject?.IsEnabled ?? false)
            {
                AssociatedObject?.SetValue(GlyphBrushProperty, DefaultBrush);
            }
        }

        private void AssociatedObject_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // If someone sets a behavior on something that's not a button...chaos ensues.
            AssociatedObject?.SetValue(GlyphBrushProperty, AssociatedObject.IsEnabled ? DefaultBrush : DisabledBrush ?? DefaultBrush);
        }
    }
}
