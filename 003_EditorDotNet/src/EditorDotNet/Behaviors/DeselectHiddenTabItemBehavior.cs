using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;

namespace EditorDotNet.Behaviors
{
    /// <summary>
    /// Monitors visibility changes for a TabItem the behavior is attached to, and when the TabItem becomes hidden it
    /// will set another TabItem within the TabControl as selected, which allows the next TabItem containing content to
    /// become visible.
    /// </summary>
    public class DeselectHiddenTabItemBehavior : Behavior<TabItem>
    {
        private DependencyPropertyDescriptor _descriptor;

        protected override void OnAttached()
        {
            // AddValueChanged keeps a reference to the tab until it is removed, so OnDetaching
            // must remove the same handler.
            _descriptor = DependencyPropertyDescriptor.FromProperty(UIElement.VisibilityProperty, typeof(TabItem));
            _descriptor.AddValueChanged(AssociatedObject, OnVisibilityChanged);
        }

        protected override void OnDetaching()
        {
            _descriptor.RemoveValueChanged(AssociatedObject, OnVisibilityChanged);
        }

        private void OnVisibilityChanged(object sender, EventArgs e)
        {
            // Acts only when the selected tab is the one that became hidden.
            if (!AssociatedObject.IsSelected || AssociatedObject.Visibility == Visibility.Visible)
            {
                return;
            }

            var parentTabControl = AssociatedObject.FindLogicalAncestor<TabControl>();
            if (parentTabControl == null)
            {
                return;
            }

            // Selects the first visible TabItem in item order. Items that are not TabItems are
            // skipped. If none is visible, the selection stays as it is.
            foreach (var tabItem in parentTabControl.Items)
            {
                var convertedTabItem = tabItem as TabItem;
                if (convertedTabItem != null && convertedTabItem.Visibility == Visibility.Visible)
                {
                    parentTabControl.SelectedItem = convertedTabItem;
                    break;
                }
            }
        }
    }
}
