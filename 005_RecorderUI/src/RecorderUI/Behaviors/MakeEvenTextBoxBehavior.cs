/*
 * Behavior that rounds a TextBox's number up to the next even integer each time its binding pushes
 * the text to the source. It then writes the new value back to both the text and the source, and
 * selects the text. Text that is not a number is left as is.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Xaml.Behaviors;

namespace RecorderUI.Behaviors
{
    public class MakeEvenTextBoxBehavior : Behavior<TextBox>
    {
        protected override void OnAttached()
        {
            if (AssociatedObject == null)
            {
                return;
            }

            AssociatedObject.Unloaded += Unloaded;
            // SourceUpdated is raised only by bindings that set NotifyOnSourceUpdated, so text
            // under other bindings is never changed.
            AssociatedObject.AddHandler(Binding.SourceUpdatedEvent, new RoutedEventHandler(MakeContentsEven));
        }

        protected override void OnDetaching()
        {
            if (AssociatedObject == null)
            {
                return;
            }

            AssociatedObject.Unloaded -= Unloaded;
            AssociatedObject.RemoveHandler(Binding.SourceUpdatedEvent, new RoutedEventHandler(MakeContentsEven));
        }

        private void Unloaded(object sender, RoutedEventArgs e)
        {
            OnDetaching();
        }

        private void MakeContentsEven(object sender, EventArgs args)
        {
            try
            {
                // Fractions truncate toward zero, so 7.9 becomes 7; empty text throws
                // FormatException and is ignored.
                var num = (int) Convert.ToDouble(AssociatedObject.Text);
                // Adding the remainder moves odd values away from zero: 7 gives 8, -3 gives -4,
                // and even values come back unchanged.
                int newNum = num + num % 2;

                if (newNum == num)
                {
                    return;
                }

                AssociatedObject.Text = newNum.ToString();
                // need to resync binding, otherwise #x bindings still don't update
                var bindingExpression = AssociatedObject.GetBindingExpression(TextBox.TextProperty);
                bindingExpression?.UpdateSource();

                AssociatedObject.SelectAll();
            }
            catch (FormatException)
            {
                //do nothing
            }
            catch (InvalidCastException)
            {
                //do nothing
            }
        }
    }
}
