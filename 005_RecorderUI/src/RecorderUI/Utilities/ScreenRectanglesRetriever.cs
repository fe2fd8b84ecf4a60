/*
 * Reads monitor rectangles in screen pixels from Windows Forms' Screen: the primary monitor's
 * bounds, and each monitor's full bounds or working area, which leaves out the taskbar.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RecorderUI.Utilities
{
    /// <summary>
    /// Reads the monitors' rectangles, in screen pixels.
    /// </summary>
    public class ScreenRectanglesRetriever : IScreenRectanglesRetriever
    {
        public Rectangle GetPrimaryScreenRectangle()
        {
            return Screen.PrimaryScreen.Bounds;
        }

        public IEnumerable<Rectangle> GetScreensBounds()
        {
            // ToList snapshots the monitors at call time instead of re-reading them on each
            // enumeration.
            return Screen.AllScreens.Select(screen => screen.Bounds).ToList();
        }

        public IEnumerable<Rectangle> GetScreensWorkingAreas()
        {
            return Screen.AllScreens.Select(screen => screen.WorkingArea).ToList();
        }
    }
}
