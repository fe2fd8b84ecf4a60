/*
 * Checks the resolution lookups of Guidelines. One finds the nearest resolution within a relative
 * threshold. The other finds the next resolution of a locked aspect ratio, unless a nearer one
 * lies within a distance threshold. A last check covers the distance measure and the ratio of
 * None.
 */
using System;
using System.Windows;
using Selection;
using Xunit;

namespace Snagit.Tests
{
    public class GuidelinesTests
    {
        private readonly Guidelines _guidelines = new Guidelines();

        [Fact]
        public void ClosestByDistanceIsTheNearestWithinThePercentThreshold()
        {
            Assert.Equal(new Size(1024, 768), _guidelines.FindClosestResolutionByDistance(new Size(1000, 700), 0.2).Size);
            Assert.Null(_guidelines.FindClosestResolutionByDistance(new Size(100, 100), 0.2));
            Assert.Null(_guidelines.FindClosestResolutionByDistance(new Size(1000, 700), 0.01));
        }

        [Fact]
        public void LockedRatioTakesTheNextResolutionOfThatRatioUnlessWithinTheThreshold()
        {
            Assert.Equal(new Size(1366, 768), _guidelines.FindClosestResolutionForLockedAspectRatio(new Size(1290, 725), AspectRatio.Ratio16x9, 0).Size);
            // 1280x720 lies about 11.2 from 1290x725 (the square root of 10² + 5²), inside the
            // threshold of 20, so it beats 1366x768, which is picked at threshold 0.
            Assert.Equal(new Size(1280, 720), _guidelines.FindClosestResolutionForLockedAspectRatio(new Size(1290, 725), AspectRatio.Ratio16x9, 20).Size);
            Assert.Equal(new Size(1024, 768), _guidelines.FindClosestResolutionForLockedAspectRatio(new Size(900, 675), AspectRatio.Ratio4x3, 0).Size);
            // No 16:9 guideline at or beyond 5000x2812 is found, so the result is null.
            Assert.Null(_guidelines.FindClosestResolutionForLockedAspectRatio(new Size(5000, 2812), AspectRatio.Ratio16x9, 0));
        }

        [Fact]
        public void DistanceIsTheLengthOfTheSizeDifference()
        {
            // The difference (3, -4) has length 5.
            Assert.Equal(5, new GuidelineResolution(100, 100).DistanceFrom(new Size(103, 96)));
            Assert.Throws<ArgumentOutOfRangeException>(() => AspectRatio.None.Ratio());
        }
    }
}
