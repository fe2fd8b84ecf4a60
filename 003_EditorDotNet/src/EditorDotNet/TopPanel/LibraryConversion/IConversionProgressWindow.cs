/*
 * Delegates that serve as factories for a bitmap and for a conversion progress window. The window
 * abstraction offers dialog-style members, a Closed event and GetWindow for reaching the
 * underlying WPF Window.
 */
using System;
using System.Windows;
using SnagitCommonDotNet.Utilities.Wrappers;

namespace EditorDotNet.TopPanel.LibraryConversion
{
    public delegate IBitmapImage CreateBitmap();

    public delegate IConversionProgressWindow CreateProgressDialog();

    public interface IConversionProgressWindow
    {
        object DataContext { get; set; }

        bool? ShowDialog();

        void Close();

        Window GetWindow();

        event EventHandler Closed;
    }
}
