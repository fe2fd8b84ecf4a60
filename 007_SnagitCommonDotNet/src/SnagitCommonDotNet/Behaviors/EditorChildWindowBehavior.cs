/*
 * Tracks every window this behavior is attached to in a static list, so all of them can be hidden,
 * restored or closed together. A window joins the list on attach and leaves it when it starts
 * closing.
 */
using System.Collections.Generic;
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace SnagitCommonDotNet.Behaviors
{
	public class EditorChildWindowBehavior : Behavior<Window>
	{
		private static readonly List<EditorChildWindowBehavior> _activeBehaviors = new List<EditorChildWindowBehavior>();

		public static void ShowHideWindows(bool show)
		{
			_activeBehaviors.ForEach(behavior =>
			{
				if(!show)
				{
					// Each window's Visibility is saved before it is hidden, so a show restores
					// that window's own earlier state; a second hide without a show in between
					// overwrites the saved value with Hidden.
					behavior._oldVisibility = behavior.AssociatedObject.Visibility;
					behavior.AssociatedObject.Visibility = Visibility.Hidden;
				}
				else
				{
					behavior.AssociatedObject.Visibility = behavior._oldVisibility;
				}
			});
		}

		public static void CloseAllWindows()
		{
			// Iterates over a copy because each Close raises Closing, which removes that behavior
			// from the live list.
			new List<EditorChildWindowBehavior>(_activeBehaviors).ForEach(b => b.AssociatedObject.Close());
		}

		private Visibility _oldVisibility;

		protected override void OnAttached()
		{
			AssociatedObject.Closing += AssociatedObject_Closing;
			_activeBehaviors.Add(this);
		}

		void AssociatedObject_Closing(object sender, System.EventArgs e)
		{
			AssociatedObject.Closing -= AssociatedObject_Closing;
			_activeBehaviors.Remove(this);
		}
	}
}
