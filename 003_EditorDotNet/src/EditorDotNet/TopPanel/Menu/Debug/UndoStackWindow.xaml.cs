using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using SnagitCommonDotNet.Controls;

namespace EditorDotNet.TopPanel.Menu.Debug;

[ExcludeFromCodeCoverage]
internal partial class UndoStackWindow : CommonWindow
{
    /// <summary>
    /// Captured on load and restored on close. The switch is process-wide, so every other binding's
    /// warnings are also silenced while this window is open.
    /// </summary>
    private SourceLevels _oldSwitchLevel;

    public UndoStackWindow()
    {
        InitializeComponent();
    }

    private void OnWindowLoaded(object sender, RoutedEventArgs e)
    {
        // Turn off binding source warnings as many of the property paths are wrong
        _oldSwitchLevel = PresentationTraceSources.DataBindingSource.Switch.Level;
        PresentationTraceSources.DataBindingSource.Switch.Level = SourceLevels.Critical;
    }

    private void OnWindowClosed(object sender, EventArgs e)
    {
        // Release the reference from undo stack wrapper to the window.
        DataContext = null;

        // Set back to the old trace level
        PresentationTraceSources.DataBindingSource.Switch.Level = _oldSwitchLevel;
    }
}
