using System;
using System.Windows;

namespace RecorderUI
{
    public interface IRecordingWindow
    {
        /// <summary>
        /// Gives callers the implementing object as a WPF Window, for members this interface does
        /// not expose.
        /// </summary>
        Window GetWindow();
        void Show();
        void Close();

        /// <summary>
        /// Gets or sets the data context.  Can be a ViewModel.
        /// </summary>
        object DataContext { get; set; }

        bool AllowsTransparency { get; set; }

        bool ClickThruIfTransparent { get; set; }

        /// <summary>
        /// Gets or sets the override dictionary for the hud window.
        /// </summary>
        ResourceDictionary CustomResources { get; set; }

        event EventHandler Closed;
    }
}
