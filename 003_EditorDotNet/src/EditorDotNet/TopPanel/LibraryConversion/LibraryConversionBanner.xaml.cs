/*
 * Code-behind for the library conversion banner; it only loads its XAML.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;

namespace EditorDotNet.TopPanel.LibraryConversion;

public partial class LibraryConversionBanner : UserControl
{
    public LibraryConversionBanner()
    {
        InitializeComponent();
    }
}
