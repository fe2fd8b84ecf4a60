/*
 * Marks its window as a tool window through ExtendedWindowStylesHelper.SetToolWindow once the
 * window's Loaded event fires, rather than at attach time. If the behavior detaches before Loaded,
 * the handler is removed and this behavior never applies the style.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace RecorderUI.Behaviors
{
    public class HideFromTaskSwitcherBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            if (AssociatedObject == null) { return; }

            AssociatedObject.Loaded += AssociatedObject_Loaded;
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject == null) { return; }

            AssociatedObject.Loaded -= AssociatedObject_Loaded;
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            if (AssociatedObject == null) { return; }

            WPFCommonControls.Utilities.ExtendedWindowStylesHelper.SetToolWindow(AssociatedObject, true);
        }
    }
}
