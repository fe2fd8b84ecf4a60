/*
 * Panel hosting contracts. The panel reports its sizing mode and size, updates DPI, clears or
 * restores focus, creates its container under a native parent handle and receives a controller.
 * The Translate and mnemonic methods take the parts of a Win32 message.
 */
using System;
using System.Windows;
using CodeGeneration;

namespace Panels
{
    [GenerateInteropDataObject]
    public enum PanelSizing
    {
        Height,
        Width,
        WidthAndHeight
    }

    [GenerateInteropController]
    public interface IPanelController
    {
        void SizeChanged(Size newSize);
    }

    [GenerateInteropInterface]
    public interface IPanelInterop
    {
        PanelSizing GetPanelSizing();
        bool IsPanelSizeToContent();

        void SetSize(Size size);
        Size GetSize();

        void UpdateDpi();

        bool ClearFocus();
        bool RestoreFocus();

        void CreatePanelContainer(IntPtr parent);
        /// <summary>
        /// Supplies the IPanelController whose SizeChanged takes the new Size.
        /// </summary>
        void SetPanelController(IPanelController controller);

        /// <summary>
        /// Arguments come as hwnd, message, lParam, then wParam, with the point split into pt_x and
        /// pt_y. Callers must pass them in exactly this order.
        /// </summary>
        bool TranslateAccel(IntPtr hwnd, int message, IntPtr lParam, IntPtr wParam, int pt_x, int pt_y, int time);
        bool TranslateChar(IntPtr hwnd, int message, IntPtr lParam, IntPtr wParam, int pt_x, int pt_y, int time);
        bool OnMnemonic(IntPtr hwnd, int message, IntPtr lParam, IntPtr wParam, int pt_x, int pt_y, int time);
    }
}
