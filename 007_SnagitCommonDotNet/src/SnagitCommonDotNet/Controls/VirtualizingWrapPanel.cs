/*
 * Lays out item containers left to right in rows, starting a new row when the next container would
 * pass the available width. MeasureOverride first generates a container for every item, then
 * measures each with unlimited height and sums the row heights. ArrangeOverride repeats the same
 * wrap rule over the measured sizes, so the rows it places match the size measure reported. Any
 * change to the items empties the children and invalidates measure, so the next measure pass
 * regenerates all containers in item order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace SnagitCommonDotNet.Controls
{
    /// <summary>
    /// An items panel that lays its items out left to right, wrapping into rows (the combine-videos dialog's clips).
    /// Used from XAML (<c>assembly=SnagitCommonDotNet</c>) and through BringIndexIntoViewPublic; it
    /// realizes every item, which suits the short lists it shows.
    /// </summary>
    public class VirtualizingWrapPanel : VirtualizingPanel
    {
        /// <summary>Scrolls the item at <paramref name="index"/> into view.</summary>
        public void BringIndexIntoViewPublic(int index)
        {
            BringIndexIntoView(index);
        }

        protected override void BringIndexIntoView(int index)
        {
            // Indices outside the children are ignored; the index maps to a child only because
            // containers are generated in item order from index 0.
            if (index >= 0 && index < InternalChildren.Count)
            {
                (InternalChildren[index] as FrameworkElement)?.BringIntoView();
            }
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            RealizeAllItems();
            double rowWidth = 0, rowHeight = 0, width = 0, height = 0;
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(new Size(availableSize.Width, double.PositiveInfinity));
                var size = child.DesiredSize;
                // A row breaks only after it holds something, so a child wider than the panel gets
                // a row of its own. With width 100 and children 60 and 50, the rows are 60 and 50
                // and the result is 60 wide.
                if (rowWidth > 0 && rowWidth + size.Width > availableSize.Width)
                {
                    width = Math.Max(width, rowWidth);
                    height += rowHeight;
                    rowWidth = rowHeight = 0;
                }

                rowWidth += size.Width;
                rowHeight = Math.Max(rowHeight, size.Height);
            }

            // The loop never folds in the last row, so it is added here; with no children the size
            // is 0 by 0.
            return new Size(Math.Max(width, rowWidth), height + rowHeight);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double x = 0, y = 0, rowHeight = 0;
            foreach (UIElement child in InternalChildren)
            {
                var size = child.DesiredSize;
                // This test must stay the same as the one in MeasureOverride, or the arranged rows
                // would not fit the measured size.
                if (x > 0 && x + size.Width > finalSize.Width)
                {
                    x = 0;
                    y += rowHeight;
                    rowHeight = 0;
                }

                child.Arrange(new Rect(new Point(x, y), size));
                x += size.Width;
                rowHeight = Math.Max(rowHeight, size.Height);
            }

            return finalSize;
        }

        private void RealizeAllItems()
        {
            var generator = ItemContainerGenerator;
            if (generator == null)
            {
                return;
            }

            var itemsControl = ItemsControl.GetItemsOwner(this);
            var count = itemsControl?.Items.Count ?? 0;
            // Equal counts mean the containers already exist.
            if (InternalChildren.Count == count)
            {
                return;
            }

            // Children and generator state are both cleared so that generation restarts at item 0
            // and runs in order.
            RemoveInternalChildRange(0, InternalChildren.Count);
            generator.RemoveAll();
            var start = generator.GeneratorPositionFromIndex(0);
            using (generator.StartAt(start, GeneratorDirection.Forward, true))
            {
                for (var i = 0; i < count; i++)
                {
                    var child = (UIElement)generator.GenerateNext(out var isNew);
                    AddInternalChild(child);
                    // Only newly created containers need preparing; a reused container was
                    // prepared already.
                    if (isNew)
                    {
                        generator.PrepareItemContainer(child);
                    }
                }
            }
        }

        protected override void OnItemsChanged(object sender, ItemsChangedEventArgs args)
        {
            base.OnItemsChanged(sender, args);
            // Emptying the children makes the count check in RealizeAllItems fail on the next
            // measure, unless the list is now empty.
            RemoveInternalChildRange(0, InternalChildren.Count);
            InvalidateMeasure();
        }
    }
}
