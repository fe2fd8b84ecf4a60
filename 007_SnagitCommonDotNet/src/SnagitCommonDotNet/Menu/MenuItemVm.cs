/*
 * A tree-shaped view model for a menu: each item holds its text, command, command parameter, check
 * state, icon, an identifier and its child items, which are themselves MenuItemVm instances. Every
 * setter passes the new value and the property name to the base class's SetProperty, so changes go
 * through one shared path in ViewModelBase.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet
{
    /// <summary>
    /// View model that backs a MenuItem control.
    /// </summary>
    public class MenuItemVm : ViewModelBase
    {
        private string _text;
        public string Text
        {
            get { return _text; }
            set { SetProperty(ref _text, value, nameof(Text)); }
        }

        private ICommand _command;
        public ICommand Command
        {
            get { return _command; }
            set { SetProperty(ref _command, value, nameof(Command)); }
        }

        /// <summary>
        /// Children starts as an empty collection, so a new item can take submenu entries without a
        /// null check. Adding or removing entries uses the collection's own change events; only
        /// replacing the whole collection goes through SetProperty.
        /// </summary>
        private ObservableCollection<MenuItemVm> _children = new ObservableCollection<MenuItemVm>();
        public ObservableCollection<MenuItemVm> Children
        {
            get { return _children; }
            set { SetProperty(ref _children, value, nameof(Children)); }
        }

        private bool _isChecked;
        public bool IsChecked
        {
            get { return _isChecked; }
            set { SetProperty(ref _isChecked, value, nameof(IsChecked)); }
        }

        object _commandParameter;

        public object CommandParameter
        {
            get { return _commandParameter; }
            set { SetProperty(ref _commandParameter, value, nameof(CommandParameter)); }
        }

        /// <summary>
        /// SubmenuOpenedCommand is a separate command from Command, so opening this item's submenu
        /// and invoking the item can be bound to different actions.
        /// </summary>
        ICommand _submenuOpenedCommand;
        public ICommand SubmenuOpenedCommand
        {
            get { return _submenuOpenedCommand; }
            set { SetProperty(ref _submenuOpenedCommand, value, nameof(SubmenuOpenedCommand)); }
        }

        /// <summary>
        /// Icon is typed as object, so it can hold any value the menu template accepts.
        /// </summary>
        object _icon;

        public object Icon
        {
            get { return _icon; }
            set { SetProperty(ref _icon, value, nameof(Icon)); }
        }

        string _uid;

        public string Uid
        {
            get { return _uid; }
            set { SetProperty(ref _uid, value, nameof(Uid)); }
        }
    }
}
