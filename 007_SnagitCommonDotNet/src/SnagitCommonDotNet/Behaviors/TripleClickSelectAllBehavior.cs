/*
 * Selects all text in a TextBox on a triple click by handling preview mouse-down events, which
 * tunnel before the bubbling MouseDown.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Behaviors
{
    public class TripleClickSelectAllBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            AssociatedObject.PreviewMouseDown += AssociatedObject_PreviewMouseDown;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewMouseDown -= AssociatedObject_PreviewMouseDown;
        }

        private void AssociatedObject_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // ClickCount counts rapid successive clicks, and only exactly three triggers.
            if (e.ClickCount == 3)
            {
                AssociatedObject?.SelectAll();
            }
        }
    }
}
