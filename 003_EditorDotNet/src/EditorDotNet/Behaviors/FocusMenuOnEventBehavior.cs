using System;
using System.Windows.Controls;
using System.Windows.Input;
using WPFCommonControls.AttachedBehaviors;

namespace EditorDotNet.Behaviors
{
    /// <summary>
    /// Listen for a specified event and focus the element
    /// </summary>
    class FocusMenuOnEventBehavior : EventListeningBehavior
    {
        protected override void OnEvent(object sender, EventArgs args)
        {
            // Only a MenuItem reacts; any other associated element ignores the event.
            if (AssociatedObject is MenuItem menuItem)
            {
                if (menuItem.IsSubmenuOpen)
                {
                    // close the menu if it is already open, so that the user can click it again to reopen it
                    menuItem.IsSubmenuOpen = false;
                }
                else
                {
                    // Open the submenu before focusing it. Focus sets logical focus, and
                    // Keyboard.Focus makes sure keyboard input goes to the item.
                    menuItem.IsSubmenuOpen = true;
                    menuItem.Focus();
                    Keyboard.Focus(menuItem);
                }
            }
        }
    }
}
