using System;


namespace EditorDotNet.Utils
{
    public class WindowClosingEventArgs : EventArgs
    {
        public bool KeepEditorOpen { get; set; }
    }
}
