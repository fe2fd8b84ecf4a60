using CodeGeneration;

namespace Zoom
{
    [GenerateInteropInterface]
    public partial interface IZoomInterop
    {
        /// <summary>
        /// This tells the UI where to put the slider.
        /// </summary>
        /// <param name="index">The index corresponds to the current slider location (i.e. if zoom is 170%, then 
        /// the slider's location would correspond to the index location for 170%.</param>
        void SetZoomSliderIndex(int index);

        /// <summary>
        /// This tells the UI where to put the slider (which instead of being a tick would be at some point inbetween
        /// two ticks.
        /// </summary>
        /// <param name="value">The value associated with this slider point.</param>
        void SetZoomSliderValue(int value);

        /// <summary>
        /// This is the list of zoom levels; these are the "notches" that the zoom slider snaps to.
        /// </summary>
        /// <param name="zoomLevels">A list of zoom levels.</param>
        void SetZoomLevels(IntListContainer zoomLevels);

        /// <summary>
        /// This tells the UI that when the user interacts with the zoom slider it will snap to the specified ticks,
        /// which are set using <see cref="SetZoomLevels"/>.
        /// </summary>
        /// <param name="bSnapToTicks">Whether the slider should snap to set points ("notches") or just be a
        /// continuuous slider.</param>
        void SetZoomModeSnapToTicks(bool bSnapToTicks);

        /// <summary>
        /// This message is sent out form the Zoom Manager when the shrink to fit has changed 
        /// </summary>
        /// <param name="bShrinkToFit">if true we should disable zoom and shrink to fit</param>
        void SetShrinkToFit(bool bShrinkToFit);
    }
}
