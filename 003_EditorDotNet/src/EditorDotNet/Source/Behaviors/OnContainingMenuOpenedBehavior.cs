/*
 * Runs a bound command with its parameter each time the submenu of the nearest MenuItem ancestor
 * opens, so content inside a menu can refresh when the menu is shown.
 */
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls.ExtensionMethods;
using System.Windows;
using System.Windows.Controls;

namespace EditorDotNet.Behaviors
{
	public class OnContainingMenuOpenedBehavior : Behavior<FrameworkElement>
	{
		public static readonly DependencyProperty SubmenuOpenedCommandProperty = DependencyProperty.Register("SubmenuOpenedCommand", typeof(ICommand),
			typeof(OnContainingMenuOpenedBehavior));
		public static readonly DependencyProperty SubmenuOpenedCommandParameterProperty = DependencyProperty.Register("SubmenuOpenedCommandParameter", typeof(object),
			typeof(OnContainingMenuOpenedBehavior));

		public ICommand SubmenuOpenedCommand
		{
			get => GetValue(SubmenuOpenedCommandProperty) as ICommand;
			set => SetValue(SubmenuOpenedCommandProperty, value);
		}

		public object SubmenuOpenedCommandParameter
		{
			get => GetValue(SubmenuOpenedCommandParameterProperty);
			set => SetValue(SubmenuOpenedCommandParameterProperty, value);
		}

		protected override void OnAttached()
		{
			// The ancestor is found once, at attach time. If no MenuItem ancestor exists then,
			// nothing is subscribed and the command never runs.
			_menuItem = AssociatedObject.FindVisualAncestor<MenuItem>();

			if (_menuItem is null) return;

			_menuItem.SubmenuOpened += menuItem_SubmenuOpened;
		}

		protected override void OnDetaching()
		{
			if (_menuItem != null)
			{
				_menuItem.SubmenuOpened -= menuItem_SubmenuOpened;
			}
		}

		private void menuItem_SubmenuOpened(object sender, RoutedEventArgs e)
		{
			// CanExecute is not checked. SubmenuOpened bubbles, so a nested submenu opening below
			// this item also runs the command.
			SubmenuOpenedCommand?.Execute(SubmenuOpenedCommandParameter);
		}

		private MenuItem _menuItem;
	}
}
