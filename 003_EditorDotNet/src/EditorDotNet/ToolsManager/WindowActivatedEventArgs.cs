/*
 * Event data telling whether a window was activated or deactivated; set once at construction.
 */
using System;

namespace EditorDotNet.Utils
{
    public class WindowActivatedEventArgs : EventArgs
    {
        public bool Activated { get; private set; }

        public WindowActivatedEventArgs(bool activated) 
        {
            Activated = activated;
        }
    }
}
