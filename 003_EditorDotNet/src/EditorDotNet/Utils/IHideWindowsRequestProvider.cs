using System;

namespace EditorDotNet.Utils
{
    /// <summary>
    /// Keeps track of things that request the main editor window to hide
    /// </summary>
    public interface IHideWindowsRequestProvider
    {
        /// <summary>
        /// Notifies someone that the main editor window must hide/show
        /// </summary>
        event EventHandler<VisibilityChangeRequestArgs> ChangeVisibilityRequested;
    }
}
