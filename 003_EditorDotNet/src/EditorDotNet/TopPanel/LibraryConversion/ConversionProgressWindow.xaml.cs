/*
 * Progress window loaded from its XAML that hands itself out as a plain Window through the
 * IConversionProgressWindow contract.
 */
using System.Windows;
using SnagitCommonDotNet.Controls;

namespace EditorDotNet.TopPanel.LibraryConversion;

public partial class ConversionProgressWindow : CommonWindow, IConversionProgressWindow
{
    public ConversionProgressWindow()
    {
        InitializeComponent();
    }

    public Window GetWindow()
    {
        return this;
    }
}
