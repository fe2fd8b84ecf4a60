using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;

namespace EditorDotNet.Behaviors
{
	/// <summary>
	/// Causes a bound IsChecked property on a MenuItem to be refreshed when it
	/// becomes visible. Useful for menu items that use a main setting to determine
	/// whether or not they are checked, which is communicated with a trigger parameter.
	/// It can happen that the main setting won't notify the UI until after the menu
	/// item is collapsed, causing it to miss the check and then need a 2nd tab to see
	/// the correct IscCecked value.
	/// </summary>
	internal sealed class ReevaluateIsCheckedOnVisibleMenuItemBehavior : Behavior<MenuItem>
	{
		protected override void OnAttached()
		{
			AssociatedObject.IsVisibleChanged += OnAssociatedObjectIsVisibleChanged;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.IsVisibleChanged -= OnAssociatedObjectIsVisibleChanged;
		}
		
		private void OnAssociatedObjectIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			var binding = AssociatedObject.GetBindingExpression(MenuItem.IsCheckedProperty);
			binding.UpdateTarget();
		}
	}
}
