/*
 * Tab item that builds its visual content from the paired XAML markup when constructed.
 */
using System.Windows;
using System.Windows.Controls;

namespace EditorDotNet.Options
{
    internal sealed partial class EditorOptionsTabItem : TabItem
    {   
        public EditorOptionsTabItem()
        {
            InitializeComponent();
        }
    }
}
