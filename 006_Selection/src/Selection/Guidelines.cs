using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Selection
{
    /// <summary>A common screen or video resolution that a dragged region can snap to (pixels).</summary>
    public class GuidelineResolution
    {
        public GuidelineResolution(double width, double height)
        {
            Size = new Size(width, height);
        }

        public Size Size { get; }

        /// <summary>How far a size is from this resolution: the length of the difference of the two sizes.</summary>
        public double DistanceFrom(Size size)
        {
            double dx = size.Width - Size.Width;
            double dy = size.Height - Size.Height;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        public override string ToString() => $"{Size.Width} x {Size.Height}";
    }

    /// <summary>Finds the common resolution closest to a dragged region.</summary>
    public class Guidelines
    {
        private const double RatioTolerance = 0.02;

        private static readonly GuidelineResolution[] CommonResolutions =
        {
            new GuidelineResolution(320, 240), new GuidelineResolution(640, 360), new GuidelineResolution(640, 480),
            new GuidelineResolution(800, 450), new GuidelineResolution(800, 600), new GuidelineResolution(1024, 576),
            new GuidelineResolution(1024, 768), new GuidelineResolution(1080, 1080), new GuidelineResolution(1280, 720),
            new GuidelineResolution(1280, 800), new GuidelineResolution(1280, 1024), new GuidelineResolution(1366, 768),
            new GuidelineResolution(1440, 900), new GuidelineResolution(1600, 900), new GuidelineResolution(1600, 1200),
            new GuidelineResolution(1680, 1050), new GuidelineResolution(1920, 1080), new GuidelineResolution(1920, 1200),
            new GuidelineResolution(2560, 1080), new GuidelineResolution(2560, 1440), new GuidelineResolution(2560, 1600),
            new GuidelineResolution(3840, 2160),
        };

        /// <summary>
        /// The resolution nearest to the size, among those whose width and height the size's both lie
        /// within thresholdPercent (0.2 = 20%) of; null when none does.
        /// </summary>
        public GuidelineResolution FindClosestResolutionByDistance(Size size, double thresholdPercent)
        {
            return Closest(CommonResolutions.Where(r =>
                Math.Abs(r.Size.Width - size.Width) <= r.Size.Width * thresholdPercent &&
                Math.Abs(r.Size.Height - size.Height) <= r.Size.Height * thresholdPercent), size);
        }

        /// <summary>
        /// The nearest resolution of the locked aspect ratio that the size has not yet outgrown: its width
        /// is at least the size's less the threshold. With no threshold the guideline is the next one the
        /// region grows into; a locked guideline passes a threshold so it holds while the drag overshoots it a little.
        /// Null when the ratio has no resolution that large.
        /// </summary>
        public GuidelineResolution FindClosestResolutionForLockedAspectRatio(Size size, AspectRatio aspectRatio, int threshold)
        {
            if (aspectRatio == AspectRatio.None)
                return FindClosestResolutionByDistance(size, 0.2);

            double ratio = aspectRatio.Ratio();
            return Closest(CommonResolutions.Where(r =>
                Math.Abs(r.Size.Width / r.Size.Height - ratio) <= ratio * RatioTolerance &&
                r.Size.Width >= size.Width - threshold), size);
        }

        private static GuidelineResolution Closest(IEnumerable<GuidelineResolution> candidates, Size size)
        {
            return candidates.OrderBy(r => r.DistanceFrom(size)).FirstOrDefault();
        }
    }
}
