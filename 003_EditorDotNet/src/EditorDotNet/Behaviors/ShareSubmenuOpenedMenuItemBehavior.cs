using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using SnagitCommonDotNet;

namespace EditorDotNet.Behaviors
{
    /// <summary>
    /// Runs Command when this item's own submenu opens. When a child's submenu opens and the event
    /// bubbles up, it runs that child's SubmenuOpenedCommand instead.
    /// </summary>
    internal class ShareSubmenuOpenedMenuItemBehavior : Behavior<MenuItem>
    {
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        /// <summary>
        /// Defaults to null: until it is bound, opening this item's own submenu runs nothing.
        /// </summary>
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(ShareSubmenuOpenedMenuItemBehavior), new PropertyMetadata(null));

        protected override void OnAttached()
        {
            AssociatedObject.SubmenuOpened += OnAssociatedObjectSubmenuOpened;

            base.OnAttached();
        }

        protected override void OnDetaching()
        {
            AssociatedObject.SubmenuOpened -= OnAssociatedObjectSubmenuOpened;

            base.OnDetaching();
        }

        private void OnAssociatedObjectSubmenuOpened(object sender, RoutedEventArgs args)
        {
            // If the args source is the same as the sender, it means that the parent MenuItem with this attached
            // behavior is the one that has been opened, in which we would execute the command that pre-populates 
            // the child MenuItem's. Issues 110311 and 108603 due to the childrens' MenuItemVM.SubmenuOpenedCommand 
            // being attached incorrectly. We expect the childrens' MenuItemVM.SubmenuOpenedCommand to be set from 
            // ANY submenu open, instead they where only being set by the particular submenu they where under.
            if (sender == args.OriginalSource && Command != null && Command.CanExecute(null))
            {
                // Only this item's own command is checked with CanExecute. A child whose
                // DataContext is not a MenuItemVm is ignored.
                Command.Execute(null);
            }
            else if (sender != args.OriginalSource)
            {
                ((args.OriginalSource as MenuItem)?.DataContext as MenuItemVm)?.SubmenuOpenedCommand?.Execute(null);
            }
        }
    }
}
