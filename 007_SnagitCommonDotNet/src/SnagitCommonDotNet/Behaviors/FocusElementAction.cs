/*
 * Trigger action that moves keyboard focus to its target, and selects all the text when the target
 * is a TextBox and SelectAllText is set.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Behaviors
{
	public class FocusElementAction : TargetedTriggerAction<DependencyObject>
	{
		public static readonly DependencyProperty SelectAllTextProperty = DependencyProperty.Register("SelectAllText", typeof(bool), typeof(FocusElementAction), new PropertyMetadata(false));

		public bool SelectAllText
		{
			get { return (bool)GetValue(SelectAllTextProperty); }
			set { SetValue(SelectAllTextProperty, value); }
		}

		protected override void Invoke(object parameter)
		{
			// Targets that are not input elements are ignored.
			var element = Target as IInputElement;
			if(element == null)
			{
				return;
			}

			// The element is first recorded as the focused element of its focus scope, which sets
			// logical focus there, and Focus() then gives it keyboard focus.
			FocusManager.SetFocusedElement(FocusManager.GetFocusScope(Target), element);
			element.Focus();

			var textBox = element as TextBox;
			if(SelectAllText && textBox != null)
			{
				textBox.SelectAll();
			}
		}
	}
}
