/*
 * Window code-behind that only loads its markup through InitializeComponent.
 */
using SnagitCommonDotNet.Controls;
using System.Windows;

namespace EditorDotNet.ToolThemes
{
    public partial class ToolThemeColorEditor : CommonWindow
    {
        public ToolThemeColorEditor()
        {
            InitializeComponent();
        }
    }
}
