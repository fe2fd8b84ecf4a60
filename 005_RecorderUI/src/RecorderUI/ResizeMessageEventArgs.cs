using System;

namespace RecorderUI
{
    /// <summary>
    /// Event arguments for StreamPreviewHwndHost.OnHwndHostResize
    /// </summary>
    public class ResizeMessageEventArgs : EventArgs
    {
        /// <summary>
        /// Plain public fields, not properties, so WPF data binding cannot target them.
        /// </summary>
        public int Width;
        public int Height;
    }
}
