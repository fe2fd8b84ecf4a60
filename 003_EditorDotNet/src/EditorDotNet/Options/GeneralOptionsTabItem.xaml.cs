/*
 * Tab item that loads its content and layout from paired XAML markup on construction.
 */
using System.Windows;
using System.Windows.Controls;

namespace EditorDotNet.Options
{
    internal sealed partial class GeneralOptionsTabItem : TabItem
    {
        public GeneralOptionsTabItem()
        {
            InitializeComponent();
        }
    }
}
