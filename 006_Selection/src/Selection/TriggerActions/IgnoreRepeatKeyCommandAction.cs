/*
 * A XAML trigger action that runs a bound command with a bound parameter, but ignores keyboard
 * auto-repeat events, so holding a key down runs the command once.
 */
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Selection.TriggerActions
{
    public class IgnoreRepeatKeyCommandAction : TriggerAction<UIElement>
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand),
            typeof(IgnoreRepeatKeyCommandAction), new PropertyMetadata(null));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object),
            typeof(IgnoreRepeatKeyCommandAction), new PropertyMetadata(null));

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// A parameter that is not a KeyEventArgs, including null, is not filtered and does run the
        /// command. A null Command does nothing, and the trigger's own parameter is never passed to
        /// the command.
        /// </summary>
        protected override void Invoke(object parameter)
        {
            var eventArgs = parameter as KeyEventArgs;
            if (eventArgs?.IsRepeat == true)
                return;

            Command?.Execute(CommandParameter);
        }
    }
}
