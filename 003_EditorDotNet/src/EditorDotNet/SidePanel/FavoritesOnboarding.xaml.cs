/*
 * Code-behind for an onboarding user control that only loads its markup.
 */
using System.Windows.Controls;
using System.Windows;

namespace EditorDotNet.SidePanel
{
    public partial class FavoritesOnboarding : UserControl
    {
        public FavoritesOnboarding()
        {
            InitializeComponent();
        }
    }
}
