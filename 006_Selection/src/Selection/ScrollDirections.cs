using System;

namespace Selection
{
    /// <summary>The directions in which a window can be scrolled for a scrolling capture.</summary>
    [Flags]
    public enum ScrollDirections
    {
        None = 0,
        Vertical = 1,
        Horizontal = 2,
        Both = Vertical | Horizontal
    }
}
