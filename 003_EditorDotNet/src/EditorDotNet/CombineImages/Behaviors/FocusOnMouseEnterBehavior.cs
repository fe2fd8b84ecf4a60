/*
 * Moves keyboard focus to a Button as soon as the mouse pointer enters it. OnAttached subscribes
 * to MouseEnter and OnDetaching unsubscribes, so the handler never outlives the attachment.
 */
using Microsoft.Xaml.Behaviors;
using System.Windows;
using System.Windows.Controls;

namespace EditorDotNet.CombineImages.Behaviors
{
    internal class FocusOnMouseEnterBehavior : Behavior<Button>
    {
        protected override void OnAttached()
        {
            if (AssociatedObject != null)
            {
                AssociatedObject.MouseEnter += _attachedElement_MouseEnter;
            }

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject != null)
            {
                AssociatedObject.MouseEnter -= _attachedElement_MouseEnter;
            }

            base.OnDetaching();
        }

        private void _attachedElement_MouseEnter(object sender, RoutedEventArgs e)
        {
            // Focus is requested only while the button is visible, because a hidden element cannot
            // take keyboard focus.
            if (sender is Button button && button.IsVisible)
            {
                button.Focus();
            }
        }
    }
}
