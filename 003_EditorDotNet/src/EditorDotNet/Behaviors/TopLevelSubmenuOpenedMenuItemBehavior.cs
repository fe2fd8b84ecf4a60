/*
 * Runs a bound command whenever the attached menu item's own submenu opens, ignoring openings of
 * nested submenus.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace EditorDotNet.Behaviors
{
    internal class TopLevelSubmenuOpenedMenuItemBehavior : Behavior<MenuItem>
    {
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        /// <summary>
        /// No default is registered, so Command stays null until bound, and until then the handler
        /// does nothing.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(TopLevelSubmenuOpenedMenuItemBehavior));

        protected override void OnAttached()
        {
            AssociatedObject.SubmenuOpened += OnAssociatedObjectSubmenuOpened;
            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            // Removing the handler here mirrors OnAttached, so a detached menu item no longer
            // triggers the command.
            AssociatedObject.SubmenuOpened -= OnAssociatedObjectSubmenuOpened;
            base.OnDetaching();
        }

        /// <summary>
        /// The command always gets a null parameter and runs only when CanExecute(null) returns
        /// true.
        /// </summary>
        private void OnAssociatedObjectSubmenuOpened(object sender, RoutedEventArgs args)
        {
            // Ignore SubmenuOpen event bubbling up from submenus
            if (sender == args.OriginalSource && Command != null && Command.CanExecute(null))
                Command.Execute(null);
        }
    }
}
