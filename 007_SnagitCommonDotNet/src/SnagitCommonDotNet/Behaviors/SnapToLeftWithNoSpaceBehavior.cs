/*
 * Centers an element inside Container while it is narrower, and aligns it left once its width
 * reaches or exceeds Container's. It rechecks after every layout pass of the element and whenever
 * Container changes.
 */
using System;
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Behaviors
{
    public class SnapToLeftWithNoSpaceBehavior : Behavior<FrameworkElement>
    {
        public FrameworkElement Container
        {
            get { return (FrameworkElement)GetValue(ContainerProperty); }
            set { SetValue(ContainerProperty, value); }
        }
        public static readonly DependencyProperty ContainerProperty =
            DependencyProperty.Register("Container", typeof(FrameworkElement), typeof(SnapToLeftWithNoSpaceBehavior), new PropertyMetadata(null, OnContainerChanged));

        private static void OnContainerChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            var behavior = (SnapToLeftWithNoSpaceBehavior)sender;
            behavior.UpdateHorizontalAlignment();
        }

        protected override void OnAttached()
        {
            AssociatedObject.LayoutUpdated += OnLayoutUpdated;
            base.OnAttached();
        }

        private void OnLayoutUpdated(object sender, EventArgs e)
        {
            UpdateHorizontalAlignment();
        }

        private void UpdateHorizontalAlignment()
        {
            if (AssociatedObject == null || Container == null) return;

            // Example: 300 wide in a 250 container gives Left, 200 wide gives Center, and equal
            // widths give Left. Without an attached element or a container, nothing changes.
            AssociatedObject.HorizontalAlignment = AssociatedObject.ActualWidth >= Container.ActualWidth ? HorizontalAlignment.Left : HorizontalAlignment.Center;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.LayoutUpdated -= OnLayoutUpdated;
            base.OnDetaching();
        }
    }
}
