/*
 * Moves keyboard focus off an Undo or Redo toolbar button when that button becomes disabled while
 * it holds focus. The move is queued on the dispatcher at Input priority. MoveFocus then checks
 * IsEnabled again, so a button re-enabled in the meantime keeps its focus. Focus goes to the next
 * element, or to the previous one if moving forward fails.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Microsoft.Xaml.Behaviors;

namespace EditorDotNet.TopPanel
{
	public class MoveFocusOnDisableBehavior : Behavior<Control>
	{
		protected override void OnAttached()
		{
			AssociatedObject.IsEnabledChanged += AssociatedObjectIsEnabledChanged;
		}

		protected override void OnDetaching()
		{
			AssociatedObject.IsEnabledChanged -= AssociatedObjectIsEnabledChanged;
		}

		private void AssociatedObjectIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Reacts only to a change from true to false; enabling the control passes through
			// untouched.
			if (!(e.OldValue is bool oldValue && oldValue && e.NewValue is bool newValue && !newValue))
				return;
			if (!ShouldMoveFocusOnDisable())
				return;

			if (!AssociatedObject.IsKeyboardFocused && !AssociatedObject.IsKeyboardFocusWithin &&
			    !AssociatedObject.IsFocused)
				return;

			AssociatedObject.Dispatcher?.BeginInvoke(DispatcherPriority.Input, new Action(MoveFocus));
		}

		private bool ShouldMoveFocusOnDisable()
		{
			if (!(AssociatedObject.DataContext is ToolBarItemVm vm))
				return false;

			return vm.CommandId == ToolBarCommandType.Undo || vm.CommandId == ToolBarCommandType.Redo;
		}

		private void MoveFocus()
		{
			if (AssociatedObject.IsEnabled)
				return;

			if (AssociatedObject.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next)))
				return;

			AssociatedObject.MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
		}
	}
}
