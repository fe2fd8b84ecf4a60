using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using TechSmith.Win32;

namespace RecorderUI.Utilities
{
    /// <summary>
    /// Finds where a control (the HUD) goes next to a selection, in screen pixels: beside it on the right,
    /// else on the left, else below, else above, always inside a monitor's working area. When it fits nowhere
    /// outside the selection, a minimizable control is reported too tall (the caller shows the mini HUD and asks
    /// for <see cref="GetMinimizedPosition"/>); any other control goes inside the selection's bottom-right corner.
    /// </summary>
    public class ControlPositioner
    {
        private readonly IScreenRectanglesRetriever _screens;

        public ControlPositioner(IScreenRectanglesRetriever screenRectanglesRetriever)
        {
            _screens = screenRectanglesRetriever;
        }

        /// <summary>
        /// The top-left corner, in pixels, of a control placed beside a selection.
        /// </summary>
        /// <param name="targetRect">The selection, in pixels.</param>
        /// <param name="controlSize">The control's size in device-independent units (converted at the system DPI).</param>
        /// <param name="spacing">Pixels between the selection and the control.</param>
        /// <param name="tooTall">True when the control fits nowhere outside the selection and may be minimized.</param>
        /// <param name="isMinimizable">Whether the caller can show a smaller control instead.</param>
        public Point GetIdealPosition(Rect targetRect, Size controlSize, int spacing, out bool tooTall, bool isMinimizable)
        {
            // Everything below compares in pixels, so the size is converted first.
            var size = new Size(ScaleUI.ConvertPointToPixelX(controlSize.Width), ScaleUI.ConvertPointToPixelY(controlSize.Height));
            var workingAreas = GetWorkingAreas();
            var area = GetWorkingAreaOf(targetRect, workingAreas);

            // Side placements align with the selection's top but are pulled up to keep the bottom
            // in the area. For example, area bottom 1080, height 300 and target top 900 give 780.
            var alignedTop = Clamp(targetRect.Top, area.Top, area.Bottom - size.Height);
            var centeredLeft = Clamp(targetRect.Left + (targetRect.Width - size.Width) / 2, area.Left, area.Right - size.Width);
            // Array order is the priority order.
            var candidates = new[]
            {
                new Point(targetRect.Right + spacing, alignedTop),               // right
                new Point(targetRect.Left - spacing - size.Width, alignedTop),   // left
                new Point(centeredLeft, targetRect.Bottom + spacing),            // below
                new Point(centeredLeft, targetRect.Top - spacing - size.Height)  // above
            };

            foreach (var candidate in candidates)
            {
                var placed = new Rect(candidate, size);
                // Any single working area may hold the candidate, not only the selection's. A
                // placement spanning two monitors is rejected.
                if (workingAreas.Any(workingArea => workingArea.Contains(placed)))
                {
                    tooTall = false;
                    return candidate;
                }
            }

            // Only a minimizable control is reported too tall. Either way, the fallback goes
            // inside the selection's bottom-right corner.
            tooTall = isMinimizable;
            return new Point(Clamp(targetRect.Right - spacing - size.Width, area.Left, area.Right - size.Width),
                Clamp(targetRect.Bottom - spacing - size.Height, area.Top, area.Bottom - size.Height));
        }

        /// <summary>
        /// The top-left corner, in pixels, of the minimized control: inside the top-right corner of the visible
        /// part of the selection.
        /// </summary>
        /// <param name="targetRect">The selection, in pixels.</param>
        /// <param name="controlSize">The minimized control's size, in pixels.</param>
        public Point GetMinimizedPosition(Rect targetRect, Size controlSize)
        {
            var area = GetWorkingAreaOf(targetRect, GetWorkingAreas());
            // If the selection lies wholly outside its area, the whole area is used.
            var visible = Rect.Intersect(targetRect, area);
            if (visible.IsEmpty)
            {
                visible = area;
            }

            return new Point(Clamp(visible.Right - controlSize.Width, area.Left, area.Right - controlSize.Width),
                Clamp(visible.Top, area.Top, area.Bottom - controlSize.Height));
        }

        private List<Rect> GetWorkingAreas()
        {
            return _screens.GetScreensWorkingAreas().Select(r => new Rect(r.X, r.Y, r.Width, r.Height)).ToList();
        }

        /// <summary>The working area that holds most of the rectangle; else the primary screen's.</summary>
        private Rect GetWorkingAreaOf(Rect rect, List<Rect> workingAreas)
        {
            // Largest overlap wins. Zero-area overlaps, such as shared edges, are ignored, and on
            // a tie the earlier area is kept.
            var best = workingAreas
                .Select(area => new { area, overlap = Rect.Intersect(area, rect) })
                .Where(x => !x.overlap.IsEmpty && x.overlap.Width * x.overlap.Height > 0)
                .OrderByDescending(x => x.overlap.Width * x.overlap.Height)
                .FirstOrDefault();
            if (best != null)
            {
                return best.area;
            }

            // Falls back to the working area touching the primary screen, else the primary screen
            // bounds.
            var primary = _screens.GetPrimaryScreenRectangle();
            var primaryRect = new Rect(primary.X, primary.Y, primary.Width, primary.Height);
            foreach (var area in workingAreas)
            {
                if (area.IntersectsWith(primaryRect))
                {
                    return area;
                }
            }
            return primaryRect;
        }

        /// <summary>
        /// Max is applied last, so min wins when min &gt; max; a control larger than the area sits
        /// at its left or top.
        /// </summary>
        private static double Clamp(double value, double min, double max)
        {
            return Math.Max(min, Math.Min(value, max));
        }
    }
}
