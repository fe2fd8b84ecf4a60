/*
 * Draws a filled rectangle at a given point and size over the adorned element. IsEnabled serves as
 * its shown or hidden state, and hit testing is turned off so it never takes mouse input.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace EditorDotNet.CombineVideos
{
	internal sealed class VideoItemInsertAdorner : Adorner
	{
		private Point _topLeft;
		private Size _size;
		private Brush _brush;

		public VideoItemInsertAdorner(UIElement adornedElement) : base(adornedElement)
		{
			IsHitTestVisible = false;
			IsEnabled = false;
		}

		public void Show(Point topLeft, Size size, Brush brush)
		{
			// A redraw is requested only when the position changes or the adorner was hidden. A
			// new size or brush at the same point is stored without a redraw.
			bool isDirty = _topLeft != topLeft || !IsEnabled;
			
			_topLeft = topLeft;
			_size = size;
			_brush = brush;
			IsEnabled = true;

			if (isDirty)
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
				var drawRect = new Rect(_topLeft.X, _topLeft.Y, _size.Width, _size.Height);
				drawingContext.DrawRectangle(_brush, null, drawRect);
			}
		}
	}
}
