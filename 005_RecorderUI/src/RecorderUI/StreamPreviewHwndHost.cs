using System;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using TechSmith.Win32;

namespace RecorderUI
{
    /// <summary>
    /// Exposes a raw HWND to UI Consumers
    /// </summary>
    public class StreamPreviewHwndHost: HwndHost
    {
        /// <summary>
        /// The window ID of the window we create. Only used for debugging since windows really shouldn't know their identity.
        /// You can use this id in SPY++ to identity the window and thereby avoiding a possible deadlock that occurs if
        /// the debugger tries to query the WPF application.
        /// </summary>
        internal const int HOST_ID = 0x00000002;

        private const int WS_EX_TOOLWINDOW = 0x00000080;
        private const int WS_CHILD = 0x40000000;
        private const int WS_VISIBLE = 0x10000000;
        private const int WS_CLIPCHILDREN = 0x02000000;

        /// <summary>
        /// Zero until a window is created; MovePreviewWindow does nothing before then.
        /// </summary>
        private IntPtr _hWndParent = IntPtr.Zero;

        /// <summary>
        /// Constructor for StreamPreviewHwndHost
        /// </summary>
        /// <param name="width">Width of the preview</param>
        /// <param name="height">Height of the preview </param>
        public StreamPreviewHwndHost(int width, int height)
        {
            _width = width;
            _height = height;
        }

        /// <summary>
        /// Gets the inital Width the window was created with
        /// </summary>
        /// <returns>Returns the initial width the window was created with</returns>
        public int GetInitializedWidth()
        {
            return _width;
        }

        /// <summary>
        /// Gets the inital height the window was created with
        /// </summary>
        /// <returns>Returns the initial height the window was created with</returns>
        public int GetInitializedHeight()
        {
            return _height;
        }

        /// <summary>
        /// This allows a caller to specify the size of the hosted window
        /// </summary>
        private readonly int _width;
        private readonly int _height;

        /// <summary>
        /// Contains the handle of the hosted Win32 window
        /// </summary>
        public IntPtr PreviewHwnd { get; protected set; } 

        /// <summary>
        /// Called by a wpf application when it is time to create hosted win32 window
        /// </summary>
        /// <param name="hwndParent">Handle to the parent window of wpf container</param>
        /// <returns>Handle to the win32 window that was created</returns>
        protected override HandleRef BuildWindowCore(HandleRef hwndParent)
        {

            // If SetParentHandle already created the window, CreateMyself returns early and this
            // returns that existing handle, even under another parent.
            CreateMyself(hwndParent.Handle);

            return new HandleRef(this, PreviewHwnd);
        }

        public delegate void PostBuildWindowCoreHandler(object sender, EventArgs e);
        /// <summary>
        /// Set the preview form to have the hHwndParent as its parent
        /// </summary>
        /// <param name="handle">handle to the parent form</param>
        public void SetParentHandle(IntPtr handle)
        {
            CreateMyself(handle);
        }

        /// <summary>
        /// Move the window in the HwndHost when tabs change
        /// </summary>
        /// <param name="nLeft">new x coordinate</param>
        /// <param name="nTop">new y coordinate</param>
        public void MovePreviewWindow(int nLeft, int nTop)
        {
            if (_hWndParent != IntPtr.Zero)
            {
                // The size is always the one given to the constructor; false skips repainting.
                User32.MoveWindow(PreviewHwnd, nLeft, nTop, _width, _height, false);
            }
        }

        /// <summary>
        /// Caller should immediately call SetParentHandle or BuildWindowCore passing in a valid HWND 
        /// </summary>
        private void CreateMyself(IntPtr parentHwnd)
        {
            // Can't Initialize twice so just return if we already have things initialized
            if (PreviewHwnd != IntPtr.Zero)
                return;

            // We need to save this HWND because we don't get a message
            // from the parent when it moves (closes) and we need to move our stream preview
            _hWndParent = parentHwnd;

            // A visible child window of the "Static" class with the constructor's size. For a
            // child window, HOST_ID goes in the menu argument and becomes its control ID. If
            // creation fails, PreviewHwnd stays zero and a later call tries again.
            PreviewHwnd = User32.CreateWindowEx(
                            WS_EX_TOOLWINDOW, "Static", "",
                            WS_CHILD | WS_VISIBLE | WS_CLIPCHILDREN,
                            0, 0, _width, _height, parentHwnd, (IntPtr) HOST_ID, IntPtr.Zero, 0);

            // Raised synchronously with null EventArgs, once per successful create call.
            if (PostBuildWindowCoreEvent != null)
            {
                PostBuildWindowCoreEvent(this, null);
            }
        }

        /// <summary>
        /// Handles WM_SIZE by raising OnHwndHostResize; all messages are left unhandled.
        /// </summary>
        protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam,
                                          IntPtr lParam, ref bool handled)
        {
            // For WM_SIZE, the low word of lParam is the client width and the high word is the
            // height.
            if (msg == (int) WindowMessage.WM_SIZE )
            {
                var handler = OnHwndHostResize;
                // Overlays the low and high 16 bits of the value, with Low at offset 0 on
                // little-endian machines. For example, 0x01E00280 gives Low 640 and High 480. The
                // fields are signed, so each half reads correctly only up to 32767.
                var packedSize = new TestUnion {Number = (int) lParam};
                ResizeMessageEventArgs e = new ResizeMessageEventArgs {Width = packedSize.Low, Height = packedSize.High};
                if (handler != null)
                {
                    handler(this, e);
                }
            }
            // Never marks the message handled, so default processing continues after the event.
            handled = false;
            return IntPtr.Zero;
        }

        [StructLayout(LayoutKind.Explicit)]
        private struct TestUnion
        {
            [FieldOffset(0)]
            public int Number;

            [FieldOffset(0)]
            public short Low;

            [FieldOffset(2)]
            public short High;
        }

        public delegate void ResizeMessage(object sender, ResizeMessageEventArgs e);
        public event ResizeMessage OnHwndHostResize;
        public event PostBuildWindowCoreHandler PostBuildWindowCoreEvent;

        /// <summary>
        ///  Called by WPF when our HwndHost is being destroyed.
        /// </summary>
        protected override void DestroyWindowCore(HandleRef hwnd)
        {
            // WPF passes the handle that BuildWindowCore returned.
            User32.DestroyWindow(hwnd.Handle);
        }
    }
}
