/*
 * Supplies screen rectangles: the primary screen, plus each screen's bounds and working area.
 */
using System.Collections.Generic;
using System.Drawing;

namespace RecorderUI.Utilities
{
    public interface IScreenRectanglesRetriever
    {
        Rectangle GetPrimaryScreenRectangle();
        IEnumerable<Rectangle> GetScreensBounds();
        IEnumerable<Rectangle> GetScreensWorkingAreas();
    }
}
