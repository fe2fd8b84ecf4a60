/*
 * Code-behind for a XAML-defined popup; its only logic is loading that markup when constructed.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using EditorDotNet.BottomPanel.Footer;
using EditorDotNet.Utils;

namespace EditorDotNet.Capture;

public partial class ScrollingCaptureWarningPopup : NonTopmostPopupInMfcWindow
{
    public ScrollingCaptureWarningPopup()
    {
        // Builds the element tree declared in the paired XAML file, so the popup has no content
        // without this call.
        InitializeComponent();
    }
}
