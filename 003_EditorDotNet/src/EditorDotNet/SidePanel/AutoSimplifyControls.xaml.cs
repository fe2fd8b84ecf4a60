/*
 * Code-behind for a user control whose constructor loads its markup components and adds no logic
 * of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace EditorDotNet.SidePanel
{
    /// <summary>
    /// Interaction logic for AutoSimplifyControls.xaml
    /// </summary>
    public partial class AutoSimplifyControls : UserControl
    {
        public AutoSimplifyControls()
        {
            InitializeComponent();
        }
    }
}
