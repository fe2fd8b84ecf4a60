using System;


namespace EditorDotNet.Utils
{
    public class WindowClosingEventArgs : EventArgs
    {
        public bool KeepEditorOpen { get; set; }

        /// <summary>The editor window closes but the program goes on in the background.</summary>
        public bool RunningInBackground { get; set; }
    }
}
