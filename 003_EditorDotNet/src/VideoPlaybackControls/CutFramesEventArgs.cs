/*
 * Event data carrying the left and right cut positions for cutting frames; both are read-only
 * after construction.
 */
namespace VideoPlaybackControls
{
    using System;

    public class CutFramesEventArgs : EventArgs
    {
        public CutFramesEventArgs(double leftCutPosition, double rightCutPosition)
        {
            LeftCutPosition = leftCutPosition;
            RightCutPosition = rightCutPosition;
        }

        public double LeftCutPosition { get; private set; }

        public double RightCutPosition { get; private set; }
    }
}
