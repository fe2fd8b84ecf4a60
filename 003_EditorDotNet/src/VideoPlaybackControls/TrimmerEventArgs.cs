/*
 * Event data carrying a trimmer position and an integer ID, both read-only after construction.
 */
namespace VideoPlaybackControls
{
    using System;

    public class TrimmerEventArgs : EventArgs
    {
        public TrimmerEventArgs(double position, int id)
        {
            Position = position;
            ID = id;
        }

        public double Position { get; private set; }

        public int ID { get; private set; }
    }
}
