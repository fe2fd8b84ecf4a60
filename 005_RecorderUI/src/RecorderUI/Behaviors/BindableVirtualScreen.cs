/*
 * Publishes the virtual screen's top, left, width and height as four inherited attached double
 * properties on the window it is attached to, so elements inside that window can bind to them. The
 * values are copied from VirtualScreen when the behavior attaches. They are copied again on each
 * SystemEvents.DisplaySettingsChanged, for example after a monitor is added or its resolution
 * changes. The window's Unloaded event routes to OnDetaching, which removes both handlers.
 */
using RecorderUI.Utilities;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using Microsoft.Win32;
using TechSmith.Win32;
using System;

namespace RecorderUI.Behaviors
{
    public class BindableVirtualScreen : Behavior<Window>
    {
        /// <summary>
        /// Registered as attached with Inherits and a default of 0. A descendant of the window
        /// reads the window's value unless it sets its own, and any element reads 0 before the
        /// behavior attaches.
        /// </summary>
        public static readonly DependencyProperty VirtualScreenTopProperty = DependencyProperty.RegisterAttached("VirtualScreenTop", typeof(double),
            typeof(BindableVirtualScreen), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.Inherits));
        public static double GetVirtualScreenTop(DependencyObject d)
        {
            return d.GetValue<double>(VirtualScreenTopProperty);
        }
        public static void SetVirtualScreenTop(DependencyObject d, double value)
        {
            d.SetValue(VirtualScreenTopProperty, value);
        }

        public static readonly DependencyProperty VirtualScreenLeftProperty = DependencyProperty.RegisterAttached("VirtualScreenLeft", typeof(double),
            typeof(BindableVirtualScreen), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.Inherits));
        public static double GetVirtualScreenLeft(DependencyObject d)
        {
            return d.GetValue<double>(VirtualScreenLeftProperty);
        }
        public static void SetVirtualScreenLeft(DependencyObject d, double value)
        {
            d.SetValue(VirtualScreenLeftProperty, value);
        }

        public static readonly DependencyProperty VirtualScreenWidthProperty = DependencyProperty.RegisterAttached("VirtualScreenWidth", typeof(double),
            typeof(BindableVirtualScreen), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.Inherits));
        public static double GetVirtualScreenWidth(DependencyObject d)
        {
            return d.GetValue<double>(VirtualScreenWidthProperty);
        }
        public static void SetVirtualScreenWidth(DependencyObject d, double value)
        {
            d.SetValue(VirtualScreenWidthProperty, value);
        }

        public static readonly DependencyProperty VirtualScreenHeightProperty = DependencyProperty.RegisterAttached("VirtualScreenHeight", typeof(double),
            typeof(BindableVirtualScreen), new FrameworkPropertyMetadata(0d, FrameworkPropertyMetadataOptions.Inherits));
        public static double GetVirtualScreenHeight(DependencyObject d)
        {
            return d.GetValue<double>(VirtualScreenHeightProperty);
        }
        public static void SetVirtualScreenHeight(DependencyObject d, double value)
        {
            d.SetValue(VirtualScreenHeightProperty, value);
        }

        protected override void OnAttached()
        {
            if (AssociatedObject == null) { return; }

            // These four writes mirror the four in UpdateCoords. A property added to one list but
            // not the other would keep its attach-time value after a display change.
            AssociatedObject.SetValue(VirtualScreenTopProperty, VirtualScreen.Top);
            AssociatedObject.SetValue(VirtualScreenLeftProperty, VirtualScreen.Left);
            AssociatedObject.SetValue(VirtualScreenWidthProperty, VirtualScreen.Width);
            AssociatedObject.SetValue(VirtualScreenHeightProperty, VirtualScreen.Height);
            
            // Unloaded is handled because SystemEvents is static. Its subscription holds a
            // reference to this behavior, and through AssociatedObject to the window, until it is
            // removed.
            AssociatedObject.Unloaded += AssociatedObject_Unloaded;

            SystemEvents.DisplaySettingsChanged += UpdateCoords;
        }

        private void AssociatedObject_Unloaded(object sender, RoutedEventArgs e)
        {
            // Calls OnDetaching directly, so only the two event handlers are removed. The behavior
            // is not detached from the window and AssociatedObject stays set.
            OnDetaching();
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject == null) { return; }

            AssociatedObject.Unloaded -= AssociatedObject_Unloaded;

            SystemEvents.DisplaySettingsChanged -= UpdateCoords;
        }

        /// <summary>
        /// Runs on each display settings change while subscribed and overwrites all four values.
        /// Bound elements then pick up the new geometry through the inherited properties.
        /// </summary>
        private void UpdateCoords(object sender, EventArgs e)
        {
            AssociatedObject.SetValue(VirtualScreenTopProperty, VirtualScreen.Top);
            AssociatedObject.SetValue(VirtualScreenLeftProperty, VirtualScreen.Left);
            AssociatedObject.SetValue(VirtualScreenWidthProperty, VirtualScreen.Width);
            AssociatedObject.SetValue(VirtualScreenHeightProperty, VirtualScreen.Height);
        }
    }
}
