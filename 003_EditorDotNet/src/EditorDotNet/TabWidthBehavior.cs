/*
 * Makes a tab header share its TabControl's width equally with the other visible tabs, recomputing
 * on every layout pass. For example, a 300-wide control with three visible tabs gives each tab
 * 100; hiding one widens the other two to 150.
 */
using Microsoft.Xaml.Behaviors;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WPFCommonControls.ExtensionMethods;

namespace EditorDotNet
{
  class TabWidthBehavior : Behavior<TabItem>
  {
    protected override void OnAttached()
    {
      AssociatedObject.LayoutUpdated += AssociatedObject_LayoutUpdated;
    }

    protected override void OnDetaching()
    {
      AssociatedObject.LayoutUpdated -= AssociatedObject_LayoutUpdated;
    }

    private void AssociatedObject_LayoutUpdated(object sender, EventArgs e)
    {
      var tab = AssociatedObject.FindLogicalAncestor<TabControl>();
      if(double.IsNaN(tab.ActualWidth))
        return;

      AssociatedObject.Width = (tab.ActualWidth / tab.Items.Cast<TabItem>().Count(item => item.Visibility == Visibility.Visible));
    }
  }
}
