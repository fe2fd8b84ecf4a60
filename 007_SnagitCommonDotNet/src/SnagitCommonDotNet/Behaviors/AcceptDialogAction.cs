using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Behaviors
{
    /// <summary>Closes the window that holds the element with DialogResult = true (an OK button without code-behind).</summary>
    public sealed class AcceptDialogAction : TriggerAction<DependencyObject>
    {
        protected override void Invoke(object parameter)
        {
            var window = Window.GetWindow(AssociatedObject);
            if (window != null)
            {
                window.DialogResult = true;
            }
        }
    }
}
