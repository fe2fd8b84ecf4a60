/*
 * Sets the header of the attached menu item each time it becomes visible. It counts the image
 * items in the selection of the TrayViewModel in its data context and uses the count to pick one
 * of two resource strings.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using SnagitCommonDotNetRes;

namespace EditorDotNet.BottomPanel.Tray.Controls
{
    internal sealed class CombineImagesMenuItemBehavior : Behavior<MenuItem>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.IsVisibleChanged += OnIsVisibleChanged;
        }

        protected override void OnDetaching()
        {
            base.OnDetaching();
            AssociatedObject.IsVisibleChanged -= OnIsVisibleChanged;
        }

        private void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (AssociatedObject.IsVisible)
            {
                AssociatedObject.Header = GetCombineImagesMenuText();
            }
        }

        private string GetCombineImagesMenuText()
        {
            if (AssociatedObject.DataContext is TrayViewModel vm)
            {
                var imageItemCount = vm.SelectedItems.Count(x => x.ItemType == TrayItemType.Image);
                // One image gives the apply text and two or more give the combine text. Zero
                // images, or a data context that is not a TrayViewModel, fall through to the apply
                // text.
                if (imageItemCount == 1)
                {
                    return Resources.TrayMenuApplyTemplate;
                }

                if (imageItemCount > 1)
                {
                    return Resources.TrayMenuCombineInTemplate;
                }
            }

            return Resources.TrayMenuApplyTemplate;
        }
    }
}
