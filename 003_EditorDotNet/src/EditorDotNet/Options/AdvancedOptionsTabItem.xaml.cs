/*
 * Tab item whose constructor loads its content and layout from its paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace EditorDotNet.Options
{
    internal sealed partial class AdvancedOptionsTabItem : TabItem
    {
        public AdvancedOptionsTabItem()
        {
            InitializeComponent();
        }
    }   
}
