using System.Windows;

namespace RecorderUI.Utilities
{
    public static class DependencyObjectExtensions
    {
        /// <summary>Reads a dependency property as its own type.</summary>
        public static T GetValue<T>(this DependencyObject dependencyObject, DependencyProperty property)
        {
            // The cast throws InvalidCastException when the stored value is not a T.
            return (T)dependencyObject.GetValue(property);
        }
    }
}
