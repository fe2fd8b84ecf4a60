// Stand-in for the maker's WPFCommonControls.AttachedBehaviors (library not available): the popup behaviour and the
// item-swapper host interface that 003's combine-images controls use.
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors
{
    /// <summary>
    /// On a popup: when <see cref="PopupShouldStayOpen"/> is false, a click outside the popup closes it (the popup is
    /// not StaysOpen); when true, it stays open until closed in code.
    /// </summary>
    public class PopupStaysOpenOnClickBehavior : Behavior<Popup>
    {
        public bool PopupShouldStayOpen { get; set; }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.StaysOpen = PopupShouldStayOpen;
            AssociatedObject.PreviewKeyDown += OnPreviewKeyDown;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.PreviewKeyDown -= OnPreviewKeyDown;
            base.OnDetaching();
        }

        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape && !PopupShouldStayOpen)
            {
                AssociatedObject.IsOpen = false;
                e.Handled = true;
            }
        }
    }

    /// <summary>An items control whose items the user reorders by dragging one onto another.</summary>
    public interface IItemsControlItemSwapperHost
    {
        /// <summary>Moves the dragged item to the place of the item under the pointer.</summary>
        void Swap(object fromObject, object toObject);

        /// <summary>The drag ended: the order is final.</summary>
        void CommitSwap();

        /// <summary>Whether this item may be dragged.</summary>
        bool AllowSwap(object fromObject);
    }
}
