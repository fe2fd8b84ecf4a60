/*
 * Event arguments that carry one flag, Hidden, which is set in the constructor and is read-only
 * afterward.
 */
using System;

namespace EditorDotNet.Utils
{
    public class VisibilityChangeRequestArgs : EventArgs
    {
        public VisibilityChangeRequestArgs(bool hidden)
        {
            Hidden = hidden;
        }
        public bool Hidden { get; }
    }
}
