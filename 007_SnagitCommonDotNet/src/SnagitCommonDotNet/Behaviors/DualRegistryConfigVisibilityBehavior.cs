/*
 * Shows or collapses an element based on two boolean registry settings, read once when the
 * behavior attaches.
 */
using SnagitCommonDotNet.Registry;
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Behaviors
{
    public class DualRegistryConfigVisibilityBehavior : Behavior<UIElement>
    {
        public enum ComparisonType
        {
            And = 0,
            Or
        }

        public BoolItem RegistryItem1 { get; set; }
        public BoolItem RegistryItem2 { get; set; }
        public ComparisonType Comparison { get; set; }
        public bool VisibleValue1 { get; set; }
        public bool VisibleValue2 { get; set; }

        /// <summary>
        /// Both expected values default to true, so by default a setting counts as matching when it
        /// is on.
        /// </summary>
        public DualRegistryConfigVisibilityBehavior()
        {
            VisibleValue1 = true;
            VisibleValue2 = true;
        }

        protected override void OnAttached()
        {
            bool visible;

            // And needs both settings to match and Or needs either; any other value falls to the
            // Or branch. Example: setting1 true, setting2 false, both expected true gives
            // collapsed under And and visible under Or.
            switch (Comparison)
            {
                case ComparisonType.And:
                    visible = RegistryConfig.GetValue(RegistryItem1) == VisibleValue1 && RegistryConfig.GetValue(RegistryItem2) == VisibleValue2;
                    break;

                default:
                case ComparisonType.Or:
                    visible = RegistryConfig.GetValue(RegistryItem1) == VisibleValue1 || RegistryConfig.GetValue(RegistryItem2) == VisibleValue2;
                    break;
            }

            // Runs only on attach, so later registry changes do not update the visibility.
            AssociatedObject.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
