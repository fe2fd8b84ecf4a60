/*
 * A WPF Popup that tracks a shared parent window: it is topmost only while that window is active,
 * and it hides when the parent is hidden, minimized or asked to hide its children. It reappears
 * and repositions when the parent moves. The parent and editor state are resolved once in the
 * static constructor and shared by every instance, and each instance subscribes to their events.
 * Topmost changes act on the popup's own HWND through its HwndSource, so they take effect only
 * once the child has been rendered into a window.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using static TechSmith.DependencyInjection.Dependency;
using TechSmith.Win32;
using SnagitCommonDotNet.Utilities;

namespace EditorDotNet.Utils
{
    public class NonTopmostPopupInMfcWindow : Popup
    {
        private const uint WS_EX_TOPMOST = 0x00000008;
        private static readonly IParentWindowWrapper ParentWindow;
        private static readonly EditorStateManager EditorState;

        static NonTopmostPopupInMfcWindow()
        {
            ParentWindow = DependencyContainer.Resolve<IParentWindowWrapper>();
            EditorState = DependencyContainer.Resolve<EditorStateManager>();
        }

        public NonTopmostPopupInMfcWindow()
        {
            Placement = PlacementMode.Custom;
            AllowsTransparency = true;

            Loaded += OnPopupLoaded;
            Opened += OnPopupOpened;
            ParentWindow.WindowActivated += OnParentWindowActivated;
            ParentWindow.WindowHidden += OnParentWindowHidden;
            ParentWindow.WindowPositionChanged += OnParentWindowPositionChanged;
            // The lambda forwards the editor's show flag to ShowHide, which ignores it while the
            // popup is closed.
            EditorState.ShowHideChildrenRequested += (sender, show) => ShowHide(show);
        }

        private void OnPopupLoaded(object sender, RoutedEventArgs e)
        {
            // Detaching first means the mouse handler is added only once, even if Loaded fires
            // again; passing true also delivers clicks that inner controls have already marked as
            // handled.
            Loaded -= OnPopupLoaded;
            Child?.AddHandler(PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(OnChildPreviewMouseLeftButtonDown), true);
        }

        private void OnPopupOpened(object sender, EventArgs eventArgs)
        {
            SetTopmostState(ParentWindow.IsActive);
        }

        private void OnParentWindowActivated(object sender, WindowActivatedEventArgs e)
        {
            SetTopmostState(e.Activated);
        }

        private void OnParentWindowHidden(object sender, EventArgs e)
        {
            ShowHide(false);
        }

        private void OnParentWindowPositionChanged(object sender, WindowPositionChangedEventArgs e)
        {
            if (!IsOpen)
            {
                return;
            }

            if (e.IsMinimized)
            {
                ShowHide(false);
            }
            else
            {
                ShowHide(true);
                // Nudging the offset and restoring it leaves its value unchanged but makes WPF
                // recompute the popup's position, so the popup follows the moved parent.
                HorizontalOffset += 1.0;
                HorizontalOffset -= 1.0;
            }
        }

        private void OnChildPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if(Child == null || !(PresentationSource.FromVisual(Child) is HwndSource presentationSource))
            {
                return;
            }

            // GetWindowCmdGwOwner returns the window that owns the popup's HWND; bringing that
            // window to the foreground and activating it makes a click in the popup activate its
            // owner.
            var childOfParentWindow = User32.GetWindow(presentationSource.Handle, GetWindowCmd.GetWindowCmdGwOwner);

            if (childOfParentWindow != IntPtr.Zero)
            {
                User32.SetForegroundWindow(childOfParentWindow);
                User32.SetActiveWindow(childOfParentWindow);
            }
        }

        private void SetTopmostState(bool isTop)
        {
            if (Child == null || !(PresentationSource.FromVisual(Child) is HwndSource presentationSource))
            {
                return;
            }

            var windowHandle = presentationSource.Handle;
            // Reading WS_EX_TOPMOST from the extended style lets the method return early when the
            // window already has the requested state, which avoids repeated SetWindowPos calls.
            var currentIsTop = (User32.GetWindowLong(windowHandle, WindowLongIndex.ExtendedStyle) & WS_EX_TOPMOST) != 0;
            if (isTop == currentIsTop)
            {
                return;
            }

            // need to remember the window position to restore it afterwards
            var rect = new RECT();
            if (!User32.GetWindowRect(windowHandle, ref rect))
            {
                return;
            }

            // These flags show the window without activating it and post the change
            // asynchronously; the size comes from the popup's Width and Height cast to int.
            var flags = SetWindowPosFlags.ShowWindowNoActivate | SetWindowPosFlags.DontSendChanged | SetWindowPosFlags.AsynchronousWindowPosition;
            if (isTop)
            {
                ShowHide(true);
                User32.SetWindowPos(windowHandle, SetWindowPosInsertAfter.HwndTopMost, rect.Left, rect.Top, (int) Width, (int) Height, flags);
            }
            else
            {
                // need to move window to topmost, and then remove that state to stay on top of it's owner window
                User32.SetWindowPos(windowHandle, SetWindowPosInsertAfter.HwndTop, rect.Left, rect.Top, (int) Width, (int) Height, flags);
                User32.SetWindowPos(windowHandle, SetWindowPosInsertAfter.HwndBottom, rect.Left, rect.Top, (int)Width, (int)Height, flags);
                User32.SetWindowPos(windowHandle, SetWindowPosInsertAfter.HwndNoTopMost, rect.Left, rect.Top, (int) Width, (int) Height, flags);
            }
        }

        private void ShowHide(bool show)
        {
            if (!IsOpen || Child == null)
            {
                return;
            }

            var visibility = show ? Visibility.Visible : Visibility.Hidden;
            if (Child.Visibility != visibility)
            {
                Child.Visibility = visibility;
                if (!show)
                {
                    // Only a hide calls DoEvents; showing returns at once.
                    UIMessageProcessor.DoEvents();
                }
            }
        }
    }
}
