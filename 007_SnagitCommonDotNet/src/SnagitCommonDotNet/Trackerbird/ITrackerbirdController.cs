namespace SnagitCommonDotNet.Trackerbird
{
    /// <summary>
    /// Events are filed under a TrackerGroup, whose numbers must match the server's ids (see
    /// TrackerGroup).
    /// </summary>
    public interface ITrackerbirdController
    {
        void TrackEventUnderGroup(TrackerGroup trackerGroup, TrackerEvent trackerEvent);
        /// <summary>
        /// Same as TrackEventUnderGroup, with a number attached to the event.
        /// </summary>
        void TrackEventUnderGroupNum(TrackerGroup trackerGroup, TrackerEvent trackerEvent, double num);
        void SetCustomProperty(int index, string propertyValue);
        string GetNextManualReachOutMessage();
        bool SyncWithServer(bool forceSync);
        void RestartTracking();

        /// <summary>Tracks an event with a text detail (e.g. the clips of a combined video).</summary>
        void TrackEventUnderGroupText(TrackerGroup trackerGroup, TrackerEvent trackerEvent, string text);
    }
}
