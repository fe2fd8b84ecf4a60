/*
 * Makes a tab share its TabControl's width evenly with the other visible tabs, recalculating on
 * every layout pass. Example: a control 600 wide with three visible tabs gives each tab a width of
 * 200.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;

namespace EditorDotNet.TopPanel
{
    internal class TabWidthBehavior: Behavior<TabItem>
    {
        protected override void OnAttached()
        {
            AssociatedObject.LayoutUpdated += AssociatedObject_LayoutUpdated;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.LayoutUpdated -= AssociatedObject_LayoutUpdated;
        }

        private void AssociatedObject_LayoutUpdated(object sender, System.EventArgs e)
        {
            var parentTabControl = AssociatedObject.FindLogicalAncestor<TabControl>();

            if (double.IsNaN(parentTabControl.ActualWidth))
            {
                return;
            }

            var visibleCount = parentTabControl.Items.Cast<TabItem>()
                .Count(item => item.Visibility == Visibility.Visible);

            // Without this guard, dividing a double width by zero visible tabs would yield an
            // infinite width.
            if (visibleCount == 0)
            {
                return;
            }

            AssociatedObject.Width = parentTabControl.ActualWidth / visibleCount;
        }
    }
}
