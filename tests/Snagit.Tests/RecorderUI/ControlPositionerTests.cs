/*
 * Drives ControlPositioner against fake monitors to fix where a 200 by 50 HUD goes around a
 * selection. It tries beside the selection on the right, then left, then centred below, then
 * above, possibly on a neighbouring monitor, always clamped into the working area. When nothing
 * fits, the out flag reports too tall only for a minimizable HUD; otherwise the HUD is placed
 * inside the selection. A last test covers the minimized HUD's corner.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using RecorderUI.Utilities;
using Xunit;
using Rectangle = System.Drawing.Rectangle;

namespace Snagit.Tests
{
    public class ControlPositionerTests
    {
        /// <summary>Monitors of fixed size; the working areas leave a 40-pixel task bar at the bottom.</summary>
        private sealed class FakeScreens : IScreenRectanglesRetriever
        {
            private readonly Rectangle[] _bounds;

            public FakeScreens(params Rectangle[] bounds) => _bounds = bounds;

            public Rectangle GetPrimaryScreenRectangle() => _bounds[0];

            public IEnumerable<Rectangle> GetScreensBounds() => _bounds;

            /// <summary>
            /// Each working area is its bounds less 40 pixels of height, so a 1080-high monitor has
            /// usable height 1040.
            /// </summary>
            public IEnumerable<Rectangle> GetScreensWorkingAreas() =>
                _bounds.Select(b => new Rectangle(b.X, b.Y, b.Width, b.Height - 40));
        }

        private static readonly Size Hud = new Size(200, 50);

        private static ControlPositioner OneScreen() => new ControlPositioner(new FakeScreens(new Rectangle(0, 0, 1920, 1080)));

        [Fact]
        public void HudGoesBesideTheSelection()
        {
            var position = OneScreen().GetIdealPosition(new Rect(100, 100, 800, 600), Hud, 10, out var tooTall, true);

            // Selection right edge 100 + 800 = 900, plus the margin of 10, gives x 910; the top is
            // aligned with the selection at y 100.
            Assert.Equal(new Point(910, 100), position);
            Assert.False(tooTall);
        }

        /// <summary>
        /// With margin 0: 1000 + 900 leaves under 200 on the right, so x is 1000 - 200 = 800. A
        /// 1720-wide selection fits neither side, so the HUD is centred at 100 + (1720 - 200) / 2 =
        /// 860 below its bottom at 700. With the bottom at 1040 there is no room below, so y is 300
        /// - 50 = 250. At y 1000 the HUD would end at 1050, past 1040, so it moves up to 990.
        /// </summary>
        [Theory]
        [InlineData(1000, 100, 900, 600, 800, 100)]    // no room on the right: left
        [InlineData(100, 100, 1720, 600, 860, 700)]    // no room on either side: below, centred
        [InlineData(100, 300, 1720, 740, 860, 250)]    // nor below: above
        [InlineData(100, 1000, 800, 40, 900, 990)]     // beside, pulled up inside the working area
        public void HudFallsBackRightLeftBelowAbove(double x, double y, double w, double h, double expectedX, double expectedY)
        {
            var position = OneScreen().GetIdealPosition(new Rect(x, y, w, h), Hud, 0, out var tooTall, true);

            Assert.Equal(new Point(expectedX, expectedY), position);
            Assert.False(tooTall);
        }

        [Fact]
        public void HudMayGoOnTheNextMonitor()
        {
            var positioner = new ControlPositioner(new FakeScreens(new Rectangle(0, 0, 1920, 1080), new Rectangle(1920, 0, 1920, 1080)));

            // The selection covers the first monitor's whole working area, so the only room is
            // past x 1920, at the top of the second monitor.
            var position = positioner.GetIdealPosition(new Rect(0, 0, 1920, 1040), Hud, 0, out var tooTall, true);

            Assert.Equal(new Point(1920, 0), position);
            Assert.False(tooTall);
        }

        [Fact]
        public void NoRoomIsTooTallOnlyWhenMinimizable()
        {
            var fullScreen = new Rect(0, 0, 1920, 1040);

            // With minimizable true and a full working area, the flag says too tall instead of
            // forcing a position.
            OneScreen().GetIdealPosition(fullScreen, Hud, 0, out var tooTall, true);
            Assert.True(tooTall);

            var inside = OneScreen().GetIdealPosition(fullScreen, Hud, 10, out tooTall, false);
            Assert.False(tooTall);
            // Not minimizable, the HUD goes inside at the bottom right, keeping the margin: 1920 -
            // 200 - 10 = 1710 and 1040 - 50 - 10 = 980.
            Assert.Equal(new Point(1710, 980), inside);
        }

        [Fact]
        public void MiniHudGoesInTheTopRightOfTheVisibleSelection()
        {
            var positioner = OneScreen();

            Assert.Equal(new Point(1820, 0), positioner.GetMinimizedPosition(new Rect(0, 0, 1920, 1040), new Size(100, 30)));
            // The selection is first cut to the screen, here to x 1500..1920 and y 0..500, so the
            // 100-wide HUD sits at 1920 - 100 = 1820, y 0. The next case lies fully on screen, so
            // x is its right edge 500 - 100 = 400.
            Assert.Equal(new Point(1820, 0), positioner.GetMinimizedPosition(new Rect(1500, -100, 800, 600), new Size(100, 30)));
            Assert.Equal(new Point(400, 200), positioner.GetMinimizedPosition(new Rect(100, 200, 400, 300), new Size(100, 30)));
        }
    }
}
