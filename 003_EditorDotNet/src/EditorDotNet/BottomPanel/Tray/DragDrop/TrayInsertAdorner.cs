/*
 * Draws a two-pixel vertical bar over the tray list box to mark the drop position. IsEnabled
 * serves as the visibility flag, and ShowAtIndex and Hide redraw only when the shown state or
 * index changes.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace EditorDotNet.BottomPanel.Tray.DragDrop
{
    internal sealed class TrayInsertAdorner : Adorner
    {
        private int _itemIndex;
        private Size _itemSize;
        private Brush _brush;

        public TrayInsertAdorner(UIElement adornedElement) : base(adornedElement)
        {
            IsHitTestVisible = false;
            IsEnabled = false;
        }

        public void ShowAtIndex(int index, Size itemSize, Brush brush)
        {
            // A repeat call with the same index while the bar is shown skips the redraw. Size and
            // brush are still stored.
            var changed = _itemIndex != index || !IsEnabled;
            _itemIndex = index;
            _itemSize = itemSize;
            _brush = brush;
            IsEnabled = true;
            if (changed)
            {
                InvalidateVisual();
            }
        }

        public void Hide()
        {
            if (IsEnabled)
            {
                IsEnabled = false;
                InvalidateVisual();            
            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (IsEnabled)
            {
                // For index 2 with 160-wide items, the cell is 168. The bar then spans x 335 to
                // 337, on the boundary before the third item, at y 8.
                var cellWidth = _itemSize.Width + TrayViewModel.TrayItemHorizontalMargin;

                // Show insert adorner on left side of item
                var rect = new Rect(cellWidth * _itemIndex - 1,
                            TrayViewModel.TrayItemVerticalMargin / 2,
                            2,
                            _itemSize.Height);

                drawingContext.DrawRectangle(_brush, null, rect);
            }
        }
    }
}
