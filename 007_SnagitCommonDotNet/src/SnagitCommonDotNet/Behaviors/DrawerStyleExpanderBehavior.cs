/*
 * Slides an element in and out like a drawer, using a TranslateTransform as the element's
 * RenderTransform. Turning IsExpanded on animates Y to 0; turning it off animates Y to minus the
 * element's height. An optional ContainingStackPanel gets its Height animated in step, so the
 * surrounding layout opens and closes. Size changes apply the current state at once, without
 * animation. Detaching restores the transform saved at attach time.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Behaviors
{
    internal class DrawerStyleExpanderBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty AnimationDurationProperty =
          DependencyProperty.Register("AnimationDuration", typeof(TimeSpan), typeof(DrawerStyleExpanderBehavior),
              new PropertyMetadata(TimeSpan.FromMilliseconds(200)));
        public static readonly DependencyProperty ContainingStackPanelProperty =
          DependencyProperty.Register("ContainingStackPanel", typeof(FrameworkElement), typeof(DrawerStyleExpanderBehavior),
              new PropertyMetadata(null));
        public static readonly DependencyProperty EasingFunctionProperty =
          DependencyProperty.Register("EasingFunction", typeof(IEasingFunction), typeof(DrawerStyleExpanderBehavior),
              new PropertyMetadata(null));
        /// <summary>
        /// The callback runs only when the value actually changes, so setting IsExpanded to its
        /// current value starts no animation.
        /// </summary>
        public static readonly DependencyProperty IsExpandedProperty =
          DependencyProperty.Register("IsExpanded", typeof(Boolean), typeof(DrawerStyleExpanderBehavior),
              new PropertyMetadata(false, OnIsTranslatedChanged));

        public TimeSpan AnimationDuration
        {
            get { return (TimeSpan)GetValue(AnimationDurationProperty); }
            set { SetValue(AnimationDurationProperty, value); }
        }
        public FrameworkElement ContainingStackPanel
        {
            get { return (FrameworkElement)GetValue(ContainingStackPanelProperty); }
            set { SetValue(ContainingStackPanelProperty, value); }
        }
        public IEasingFunction EasingFunction
        {
            get { return (IEasingFunction)GetValue(EasingFunctionProperty); }
            set { SetValue(EasingFunctionProperty, value); }
        }
        public Boolean IsExpanded
        {
            get { return (Boolean)GetValue(IsExpandedProperty); }
            set { SetValue(IsExpandedProperty, value); }
        }

        private static void OnIsTranslatedChanged(Object sender, DependencyPropertyChangedEventArgs e)
        {
            var element = sender as DrawerStyleExpanderBehavior;
            element?.OnIsTranslatedChanged();
        }

        private void OnIsTranslatedChanged()
        {
            // With no TranslateTransform, nothing animates. OnSizeChanged installs one, so before
            // the first size change a toggle is ignored unless the element already carries one.
            if (!(AssociatedObject?.RenderTransform is TranslateTransform transform))
            {
                return;
            }

            var duration = new Duration(AnimationDuration);
            // Example: with ActualHeight 120, collapsing animates Y to -120 and expanding animates
            // it to 0. No From is given, so a reversal mid-animation continues from the current
            // position.
            DoubleAnimation animation = new DoubleAnimation(IsExpanded ? 0 : (AssociatedObject.ActualHeight * -1), duration);
            animation.EasingFunction = EasingFunction;

            transform.BeginAnimation(TranslateTransform.YProperty, animation);

            if ((ContainingStackPanel) != null)
            {
                // This animation has an explicit From, so the panel jumps to its start value
                // first. For height 120, collapsing runs 120 to 0 and expanding runs 0 to 120.
                animation = new DoubleAnimation(IsExpanded ? 0 : AssociatedObject.ActualHeight, IsExpanded ? AssociatedObject.ActualHeight : 0, duration);
                animation.EasingFunction = EasingFunction;

                ContainingStackPanel.BeginAnimation(FrameworkElement.HeightProperty, animation);
            }
        }

        protected override void OnAttached()
        {
            _oldTransform = AssociatedObject.RenderTransform;
            AssociatedObject.SizeChanged += OnSizeChanged;
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.RenderTransform = _oldTransform;
            AssociatedObject.SizeChanged -= OnSizeChanged;
            base.OnDetaching();
        }

        private void OnSizeChanged(object sender, EventArgs eventArgs)
        {
            // Only a changed DesiredSize rebuilds state. The new TranslateTransform replaces the
            // old one along with any animation on it. The panel height goes through a zero-length
            // animation because a running Height animation would override a plainly assigned
            // value. Example: collapsed at height 80 gives Y -80 and panel height 0.
            if (AssociatedObject.DesiredSize != _currentSize)
            {
                _currentSize = AssociatedObject.DesiredSize;

                AssociatedObject.RenderTransform = new TranslateTransform(0, IsExpanded ? 0 : (AssociatedObject.DesiredSize.Height * -1));
                ContainingStackPanel?.BeginAnimation(FrameworkElement.HeightProperty, new DoubleAnimation(0, IsExpanded ? AssociatedObject.DesiredSize.Height : 0, TimeSpan.Zero));
            }
        }

        private Transform _oldTransform;

        private Size _currentSize = new Size(0, 0);
    }
}
