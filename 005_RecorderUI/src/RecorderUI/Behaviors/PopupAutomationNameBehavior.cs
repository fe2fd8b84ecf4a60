/*
 * Gives a popup's content an accessible name. Each time the Popup opens and AutomationName is
 * non-empty, it finds the topmost visual above the popup's Child and sets
 * AutomationProperties.Name on it. The root is used because popup content is hosted in its own
 * visual tree, apart from the window's.
 */
using System;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;
using System.Windows.Media;

namespace RecorderUI.Behaviors
{
    /// <summary>
    /// Because someone thought that it would be a good idea if all popups in WPF would, by default, not be accessible. 👍🤘
    /// </summary>
    /// <remarks>
    /// http://stackoverflow.com/questions/7020519/wpf-window-popupaccessibiltiy-automation-id-support
    /// </remarks>
    public class PopupAutomationNameBehavior : Behavior<Popup>
    {
        public static readonly DependencyProperty AutomationNameProperty = DependencyProperty.Register("AutomationName", typeof(string),
            typeof(PopupAutomationNameBehavior), new PropertyMetadata(null));
        public string AutomationName
        {
            get { return (string)GetValue(AutomationNameProperty); }
            set { SetValue(AutomationNameProperty, value); }
        }

        protected override void OnAttached()
        {
            if (AssociatedObject == null) { return; }

            AssociatedObject.Opened += AssociatedObject_Opened;
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject == null) { return; }

            AssociatedObject.Opened -= AssociatedObject_Opened;
        }

        // This has been based on the WPF source for Popup.UpdateChild.
        private DependencyObject GetRootVisual()
        {
            // Walks up from Child one parent at a time, and the element whose parent is null is
            // the root. With no Child the loop never runs and null is returned, so nothing is
            // named.
            for (DependencyObject firstChild = AssociatedObject.Child;
                firstChild != null;
                firstChild = VisualTreeHelper.GetParent(firstChild))
            {
                var parent = VisualTreeHelper.GetParent(firstChild);
                if (parent == null)
                {
                    return firstChild;
                }
            }
            return null;
        }
        private void AssociatedObject_Opened(object sender, EventArgs e)
        {
            // Null or empty names are skipped, which leaves any existing name on the root in
            // place. Otherwise the value is set again on every open.
            if (!string.IsNullOrEmpty(AutomationName)) {
                GetRootVisual()?.SetValue(AutomationProperties.NameProperty, AutomationName);
            }
        }
    }
}
