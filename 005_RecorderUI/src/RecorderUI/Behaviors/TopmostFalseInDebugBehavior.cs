/*
 * Sets the attached window's Topmost to true when the behavior is detached and skips a null
 * window. Attaching leaves the window unchanged.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace RecorderUI.Behaviors
{
    public class TopmostFalseInDebugBehavior : Behavior<Window>
    {
        protected override void OnAttached()
        {
            var owner = AssociatedObject;
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject == null) { return; }
            AssociatedObject.Topmost = true;
        }
    }
}
