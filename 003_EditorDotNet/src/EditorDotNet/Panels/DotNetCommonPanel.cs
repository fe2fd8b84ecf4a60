using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using Panels;
using SnagitCommonDotNet.Utilities;
using TechSmith.Win32;
using WPFCommonControls.Views;

namespace EditorDotNet.Panels
{
    /// <summary>
    /// Hosts a WPF control tree in a child Win32 window of a native parent and passes the host's
    /// keyboard calls to it. SetPanelControls and SetPanelController must be called before
    /// CreatePanelContainer, because creation reads the controls and resize handling calls the
    /// controller.
    /// </summary>
    public abstract class DotNetCommonPanel : IPanelInterop
    {
        private readonly DPI _dpi = new DPI();
        private const int WS_VISIBLE = 0x10000000;
        private const int WS_CHILD = 0x40000000;
        private const int WM_GETDLGCODE = 0x0087;
        private const int DLGC_WANTALLKEYS = 0x0004;
        private HwndSource _hwndSource;
        protected DotNetCommonPanel()
        {
        }

        private IPanelController _controller;
        private IKeyboardInputSink _keyboardSink;
        private IntPtr _parentHandle;
        private TextBox _previousFocus;
        private FrameworkElement _controls;

        public abstract bool IsPanelSizeToContent();
        public abstract PanelSizing GetPanelSizing();

        private void CreateHwndSource(IntPtr parent)
        {
            // The controls become the root visual, and the window's width and height follow their
            // layout.
            ReplaceChildHwndSource(ref _hwndSource, GetType().Name, parent, GetPanelControls(), SizeToContent.WidthAndHeight);
            // Keyboard calls always go to the current source, so after UpdateDpi they reach the
            // recreated window.
            _keyboardSink = _hwndSource;
        }

        /// <summary>
        /// Disposes <paramref name="hwndSource"/> (if any) and replaces it with a visible child window of <paramref name="parent"/>
        /// that hosts <paramref name="rootVisual"/> and takes all key messages.
        /// </summary>
        internal static void ReplaceChildHwndSource(ref HwndSource hwndSource, string name, IntPtr parent, Visual rootVisual, SizeToContent sizeToContent)
        {
            // The old source is disposed before a new one is created, so this field never holds
            // more than one child window.
            if (hwndSource != null)
            {
                // The hook is static, so the delegate added at creation is the same one removed
                // here.
                hwndSource.RemoveHook(ChildHwndSourceHook);
                hwndSource.Dispose();
                hwndSource = null;
            }

            var hwndParams = new HwndSourceParameters(name)
            {
                PositionX = 0,
                PositionY = 0,
                Height = 0,
                Width = 0,
                ParentWindow = parent,
                WindowStyle = WS_CHILD | WS_VISIBLE
            };
            // The window is created at zero size; SizeToContent then sizes it to the root visual's
            // layout.
            hwndSource = new HwndSource(hwndParams)
            {
                RootVisual = rootVisual,
                SizeToContent = sizeToContent
            };

            hwndSource.AddHook(ChildHwndSourceHook);
        }

        public virtual void CreatePanelContainer(IntPtr parent)
        {
            _parentHandle = parent;
            // The controls must already be set at this point, since the new source takes them as
            // its root visual.
            CreateHwndSource(parent);

            _controls.SizeChanged += ControlsSizeChanged;
            _controls.Focusable = true;
        }

        public void UpdateDpi()
        {
            // The source is recreated rather than adjusted, and the controller then gets the size
            // in pixels at the new DPI.
            CreateHwndSource(_parentHandle);
            _controller.SizeChanged(GetSize());
            _controls.UpdateLayout();
        }

        /// <summary>
        /// Clears the global WPF keyboard focus if it's hovering within the hosted user controls. This
        /// is necessary when the hosted panel is re-shown after in Snagit10 pinning mode. 
        /// When the panel is hidden, the <see cref="SnagitAppHost10"/> restores the focus to the child window (if applicable). Afterwards,
        /// keyboard messages are sent to the child window (who handles the messages) instead of being sent by the main window (where WPF handles the messages).
        /// </summary>
        /// <remarks>
        /// An example problem when not clearing the keyboard focus is the accelerator keys for user control buttons. When a button is focused in the panel,
        /// shortcut keys like "Delete" will not perform the corresponding action.
        /// </remarks>
        /// <returns>True if focus was cleared, false otherwise.</returns>
        public bool ClearFocus()
        {
            // Only focus on a TextBox is cleared and remembered. Focus on any other element stays
            // where it is.
            if (Keyboard.FocusedElement is TextBox focusedTextbox)
            {
                // The text box must be inside this panel's root visual, so a text box in another
                // panel keeps its focus.
                if (VisualTree.Instance?.FindVisualAncestor<Visual>(focusedTextbox, (o) => Equals(o, _hwndSource?.RootVisual)) != null)
                {
                    _previousFocus = focusedTextbox;
                    Keyboard.ClearFocus();
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Restores focus to the <see cref="TextBox"/> that was cleared during <see cref="ClearFocus" />.
        /// </summary>
        /// <returns>True if focus was restored, false otherwise.</returns>
        public bool RestoreFocus()
        {
            if (_previousFocus != null)
            {
                _previousFocus.Focus();
                _previousFocus = null;
                return true;
            }
            return false;
        }

        private static IntPtr ChildHwndSourceHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // This WM_GETDLGCODE processing tells the Windows message loop to send ALL
            // key messages directly to us instead of processing them with TranslateAccelerator and
            // IsDialogMessage.
            if (WM_GETDLGCODE == msg)
            {
                // Marking the message handled keeps it from other hooks and default handling, and
                // DLGC_WANTALLKEYS asks for every key.
                handled = true;
                return new IntPtr(DLGC_WANTALLKEYS);
            }
            // For every other message handled stays false, so WPF processes it as usual and this
            // return value is ignored.
            return new IntPtr(0);
        }

        private void ControlsSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // DPI is read again from the parent window before each conversion, so sizes use its
            // current DPI.
            _dpi.UpdateWithWindowDpi(_parentHandle);
            if (!e.HeightChanged && !e.WidthChanged)
            {
                return;
            }

            // The controller works in pixels, while WPF sizes are device-independent; SetSize
            // converts the other way.
            _controller.SizeChanged(_dpi.ToPixels(e.NewSize));
        }

        public void SetSize(Size size)
        {
            _dpi.UpdateWithWindowDpi(_parentHandle);
            // Only the dimensions named by GetPanelSizing are fixed; the others keep following the
            // content. Any other value sets nothing.
            switch (GetPanelSizing())
            {
                case PanelSizing.Width:
                    _controls.Width = _dpi.FromPixelX(size.Width);
                    break;
                case PanelSizing.Height:
                    _controls.Height = _dpi.FromPixelY(size.Height);
                    break;
                case PanelSizing.WidthAndHeight:
                    _controls.Width = _dpi.FromPixelX(size.Width);
                    _controls.Height = _dpi.FromPixelY(size.Height);
                    break;
            }
        }

        public Size GetSize()
        {
            _dpi.UpdateWithWindowDpi(_parentHandle);
            return _dpi.ToPixels(new Size(_controls.ActualWidth, _controls.ActualHeight));
        }

        public FrameworkElement GetPanelControls()
        {
            return _controls;
        }

        public void SetPanelControls(FrameworkElement frameworkElement)
        {
            if (_controls != null)
            {
                _controls.PreviewGotKeyboardFocus -= OnPreviewControlsGotKeyboardFocus;
            }

            _controls = frameworkElement;
            _controls.PreviewGotKeyboardFocus += OnPreviewControlsGotKeyboardFocus;
        }

        public void SetPanelController(IPanelController controller)
        {
            _controller = controller;
        }

        private void OnPreviewControlsGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs args)
        {
            // The controls may not be in an HwndSource yet, for example before
            // CreatePanelContainer, and then nothing happens.
            if (!(PresentationSource.FromVisual(_controls) is HwndSource hwndSource))
            {
                return;
            }

            // Gives Win32 focus to the hosting child window as WPF focus enters the controls, so
            // key messages are sent to this window.
            User32.SetFocus(hwndSource.Handle);
        }

        #region IKeyboardInputSink

        public bool TranslateAccel(IntPtr hwnd, int message, IntPtr lParam, IntPtr wParam, int ptX, int ptY, int time)
        {
            var msg = new MSG { hwnd = hwnd, message = message, lParam = lParam, wParam = wParam, pt_x = ptX, pt_y = ptY };
            try
            {
                // A rejected message or an already disposed source reports the key as not handled
                // instead of throwing into the host.
                return _keyboardSink.TranslateAccelerator(ref msg, Keyboard.Modifiers);
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
        }

        public bool TranslateChar(IntPtr hwnd, int message, IntPtr lParam, IntPtr wParam, int ptX, int ptY, int time)
        {
            var msg = new MSG { hwnd = hwnd, message = message, lParam = lParam, wParam = wParam, pt_x = ptX, pt_y = ptY };
            return _keyboardSink.TranslateChar(ref msg, Keyboard.Modifiers);
        }

        public bool OnMnemonic(IntPtr hwnd, int message, IntPtr lParam, IntPtr wParam, int ptX, int ptY, int time)
        {
            var msg = new MSG { hwnd = hwnd, message = message, lParam = lParam, wParam = wParam, pt_x = ptX, pt_y = ptY };
            return _keyboardSink.OnMnemonic(ref msg, Keyboard.Modifiers);
        }

        #endregion
    }
}
