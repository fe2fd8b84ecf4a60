/*
 * When its trigger fires, raises the routed event held in Event on the attached element, with
 * plain RoutedEventArgs. Event must be set beforehand.
 */
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Actions
{
    public class RaiseEventAction : TriggerAction<FrameworkElement>
    {
        #region Properties
        public RoutedEvent Event { get; set; }
        #endregion

        protected override void Invoke(object parameter)
        {
            AssociatedObject.RaiseEvent(new RoutedEventArgs(Event));
        }
    }
}
