using WPFCommonControls.ExtensionMethods;
using System.Windows;
using System.Windows.Controls.Primitives;
using Microsoft.Xaml.Behaviors;

namespace EditorDotNet.Behaviors
{
    /// <summary>
    /// WPF UniformGrid is not able to dynamically compute the number of columns based on the actual visibility of its
    /// children. This behavior enhances UniformGrid to achieve this. It obviously uses implementation details of
    /// UniformGrid to do this, but the probability should be low that those details will change.
    /// </summary>
    public class SetColumnsPerVisibleMembersBehavior : Behavior<UniformGrid>
    {
        protected override void OnAttached()
        {
            AssociatedObject.Loaded += AssociatedObject_Loaded;
            foreach (UIElement child in AssociatedObject.Children)
            {
                if (child != null)
                {
                    child.IsVisibleChanged += Element_IsVisibleChanged;
                }
            }
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= AssociatedObject_Loaded;
            foreach (UIElement child in AssociatedObject.Children)
            {
                if (child != null)
                {
                    child.IsVisibleChanged -= Element_IsVisibleChanged;
                }
            }
        }

        private void Element_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            RecomputeColumns();
        }

        private void AssociatedObject_Loaded(object sender, RoutedEventArgs e)
        {
            RecomputeColumns();
        }

        private void RecomputeColumns()
        {
            var nProbes = 0;
            foreach (UIElement child in AssociatedObject.Children)
            {
                nProbes += child != null && child.IsVisible ? 1 : 0;
            }
            AssociatedObject.Columns = nProbes;
        }
    }
}
