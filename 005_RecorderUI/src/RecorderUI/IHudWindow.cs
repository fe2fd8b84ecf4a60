using System;
using System.Windows;
using WPFCommonControls.ViewModels;

namespace RecorderUI
{
    /// <summary>
    /// Defines an interface for a hud window.
    /// </summary>
    public interface IHudWindow
    {
        /// <summary>
        /// A cancelable event fired when the hud is closing
        /// </summary>
        event System.ComponentModel.CancelEventHandler Closing;

        /// <summary>
        /// An event fired when the hud has been minimized
        /// </summary>
        event EventHandler Minimized;

        /// <summary>
        /// An event fired when the hud has unminimized
        /// </summary>
        event EventHandler Unminimized;

        /// <summary>
        /// An event fired when the hud has been activated
        /// </summary>
        event EventHandler Activated;

        /// <summary>
        /// Displays the hud window.
        /// </summary>
        /// <param name="selectionRectViewModel">The selection rectangle associated with this capture. This must be non null and cannot be changed.</param>
        /// <param name="owner">The owner window used to enforce proper modality. If null the main window will act as the owner.</param>
        void Show(RectangleViewModel selectionRectViewModel, Window owner = null);

        /// <summary>
        /// Hides the hud window.
        /// </summary>
        void Hide();

        /// <summary>
        /// Closes the hud window.
        /// <remarks>This should be called on the same thread that Show() was called on</remarks>
        /// </summary>
        void Close();

        /// <summary>
        /// Subclasses of IHudWindow should be implemented as a window. Gets the object that is the subclass
        /// of IHudWindow as a Window.
        /// </summary>
        /// <returns>The window object.</returns>
        Window GetWindow();

        /// <summary>
        /// Gets or sets the owner of this window which will be used for window sizing.
        /// </summary>
        Window Owner { get; set; }

        /// <summary>
        /// Gets or sets the override dictionary for the hud window.
        /// </summary>
        ResourceDictionary CustomResources { get; set; }

        /// <summary>
        /// Gets or sets the data context.  Can be a ViewModel.
        /// </summary>
        object DataContext { get; set; }

        /// <summary>
        /// Gets or sets the data context to use when the hud is minimized.
        /// </summary>
        object MiniHudDataContext { get; set; }

        /// <summary>
        /// Gets or sets whether the mini hud is available.  Most often used when it is known but not yet loaded.
        /// </summary>
        bool IsMiniHudAvailable { get; set; }

        /// <summary>
        /// Returns whether the mini hud is active, i.e. when the full hud is hidden.
        /// </summary>
        bool IsMiniHudActive { get; }

        /// <summary>
        /// Gets or sets whether the Hud is enabled.
        /// </summary>
        bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets a custom initial screen position for this HUD.  If null, the control's default behavior settings apply.
        /// <remarks>The coordinates must be in device-independent units (1/96th inch per unit).</remarks>
        /// </summary>
        Point? CustomPosition { get; set; }

        /// <summary>
        /// Gets or sets the window title.
        /// </summary>
        string WindowTitle { get; set; }

        /// <summary>
        /// Gets or sets whether the hud is minimized.
        /// </summary>
        bool IsMinimized { get; set; }
    }
}
