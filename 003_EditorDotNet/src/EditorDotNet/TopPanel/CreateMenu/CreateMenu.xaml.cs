/*
 * Code-behind for a create menu whose popup of buttons is driven from the keyboard. Return or
 * Space on the popup button marks the next open as keyboard-driven, and the Opened handler then
 * focuses the first item once the popup has loaded. Inside the popup, Up and Down cycle focus
 * through the visible, enabled buttons found by walking the visual tree. Tab closes the popup and
 * moves focus on from the button.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace EditorDotNet.TopPanel.CreateMenu
{
   public partial class CreateMenu
   {
      /// <summary>
      /// Set by a Return or Space press and cleared on the next open, so a popup opened with the
      /// mouse leaves focus where it is.
      /// </summary>
      private bool _popupOpenedFromKeyboard;

      public CreateMenu()
      {
         InitializeComponent();
      }

      private void CreatePopupButton_PreviewKeyDown(object sender, KeyEventArgs e)
      {
         if (e.Key == Key.Return || e.Key == Key.Space)
         {
            _popupOpenedFromKeyboard = true;
         }
      }

      private void CreatePopup_Opened(object sender, EventArgs e)
      {
         if (!_popupOpenedFromKeyboard)
         {
            return;
         }

         _popupOpenedFromKeyboard = false;
         // Deferred to Loaded priority because the popup's contents may not be laid out yet when
         // Opened fires.
         Dispatcher.BeginInvoke(
            DispatcherPriority.Loaded,
            new Action(FocusFirstCreatePopupItem));
      }

      private void PopupContents_PreviewKeyDown(object sender, KeyEventArgs e)
      {
         if (e.Key == Key.Tab)
         {
            var focusDirection = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift
                ? FocusNavigationDirection.Previous
                : FocusNavigationDirection.Next;

            e.Handled = true;
            // Focus goes back to the button before moving, so Tab and Shift+Tab continue from the
            // button's place in the tab order; the move runs after this key event finishes.
            CreatePopup.IsOpen = false;
            Dispatcher.BeginInvoke(
               DispatcherPriority.Input,
               new Action(() =>
               {
                  CreatePopupButton.Focus();
                  CreatePopupButton.MoveFocus(new TraversalRequest(focusDirection));
               }));
            return;
         }

         if (e.Key != Key.Up && e.Key != Key.Down)
         {
            return;
         }

         var items = GetCreatePopupItems();
         if (items.Count <= 1)
         {
            return;
         }

         var focusedItem = Keyboard.FocusedElement as Button;
         var focusedIndex = focusedItem == null ? -1 : items.IndexOf(focusedItem);
         var step = e.Key == Key.Down ? 1 : -1;
         // With no focused item, Down starts at the first item and Up at the last; otherwise the
         // index wraps. For example, with 3 items, index 2 plus Down gives (2+1+3)%3 = 0, and
         // index 0 plus Up gives 2.
         var nextIndex = focusedIndex < 0
            ? step > 0 ? 0 : items.Count - 1
            : (focusedIndex + step + items.Count) % items.Count;

         e.Handled = items[nextIndex].Focus();
      }

      private void FocusFirstCreatePopupItem()
      {
         var items = GetCreatePopupItems();
         if (items.Count > 0)
         {
            items[0].Focus();
         }
      }

      private List<Button> GetCreatePopupItems()
      {
         // Forces layout so the visual tree holds the current item containers before it is walked.
         PopupContents.UpdateLayout();

         var items = new List<Button>();
         CollectCreatePopupItems(PopupContents, items);
         return items;
      }

      private static void CollectCreatePopupItems(DependencyObject root, List<Button> items)
      {
         // The walk stops at the first visible, enabled button on each branch, so buttons nested
         // inside it are not collected, while hidden or disabled buttons are searched into.
         if (root is Button button && button.IsVisible && button.IsEnabled)
         {
            items.Add(button);
            return;
         }

         var childCount = VisualTreeHelper.GetChildrenCount(root);
         for (var i = 0; i < childCount; i++)
         {
            CollectCreatePopupItems(VisualTreeHelper.GetChild(root, i), items);
         }
      }

      private void CreatePopupCoachmark_Opened(object sender, EventArgs e)
      {
         CreatePopup.Child.Measure(
            new Size(
               double.PositiveInfinity,
               double.PositiveInfinity));
      }
   }
}
