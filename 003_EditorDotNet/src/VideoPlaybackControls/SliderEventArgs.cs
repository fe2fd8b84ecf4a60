/*
 * Event data carrying one slider position, read-only after construction.
 */
namespace VideoPlaybackControls
{
    using System;

    public class SliderEventArgs : EventArgs
    {
        public SliderEventArgs(double position)
        {
            Position = position;
        }

        public double Position { get; private set; }
    }
}
