/*
 * Traces the recent-font list through adds, a repeat that differs only in case, an overflow past
 * capacity 3, a lookup and a removal.
 */
using System;
using SnagitCommonDotNet.Controls;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>The font combo box's recent-fonts list: most recent first, no duplicates, bounded.</summary>
    public class FontMruListTests
    {
        [Fact]
        public void RecentFontsMoveToTheTopAndTheOldestFallOff()
        {
            var recent = new ObservableMruList<string>(3, StringComparer.OrdinalIgnoreCase);
            recent.Add("Arial");
            recent.Add("Calibri");
            recent.Add("Consolas");
            // This matches "Arial" ignoring case, so that entry moves to the front and keeps its
            // first spelling, as the next assertion shows.
            recent.Add("arial");
            Assert.Equal(new[] { "Arial", "Consolas", "Calibri" }, recent);

            // Verdana is a fourth distinct name, so Calibri, last in the list, falls off.
            recent.Add("Verdana");
            Assert.Equal(new[] { "Verdana", "Arial", "Consolas" }, recent);
            Assert.True(recent.Contains("CONSOLAS"));
            Assert.True(recent.Remove("consolas"));
            Assert.Equal(2, recent.Count);
        }
    }
}
