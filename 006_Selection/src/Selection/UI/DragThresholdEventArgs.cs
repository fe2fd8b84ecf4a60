using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Selection.UI
{
    /// <summary>Raised by the selection window when the pointer, button down, has moved past the drag threshold.</summary>
    public class DragThresholdEventArgs : EventArgs
    {
        private readonly List<Point> _dragPoints;

        public DragThresholdEventArgs(Point dragStartPos, IEnumerable<Point> dragPoints)
        {
            DragStartPos = dragStartPos;
            _dragPoints = dragPoints?.ToList() ?? new List<Point> { dragStartPos };
        }

        /// <summary>Where the button went down, in window coordinates.</summary>
        public Point DragStartPos { get; }

        /// <summary>The points the pointer passed through so far (a new collection each time).</summary>
        public PointCollection DragPoints => new PointCollection(_dragPoints);
    }
}
