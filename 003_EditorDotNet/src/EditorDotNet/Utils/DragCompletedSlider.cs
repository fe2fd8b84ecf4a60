/*
 * Slider that raises ThumbDragCompleted when a drag of its thumb ends, passing on the handler's
 * sender and arguments, so listeners can act once after the drag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace EditorDotNet.Utils
{
    public class DragCompletedSlider : Slider
    {
        public DragCompletedSlider()
        {
            AddHandler(Thumb.DragCompletedEvent, new RoutedEventHandler(OnThumbDragCompleted));
        }

        public event EventHandler ThumbDragCompleted;

        private void OnThumbDragCompleted(object sender, RoutedEventArgs args)
        {
            ThumbDragCompleted?.Invoke(sender, args);
        }
    }
}
