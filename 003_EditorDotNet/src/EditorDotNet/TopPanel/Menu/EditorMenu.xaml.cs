/*
 * Code-behind that runs a menu item view model's submenu-opened command when that item's own
 * submenu opens.
 */
using System.Windows;
using System.Windows.Controls;
using SnagitCommonDotNet;

namespace EditorDotNet.TopPanel.Menu
{
    public partial class EditorMenu
    {
        
        public EditorMenu()
        {
            InitializeComponent();
        }

        private void MenuItemVm_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            // Skips events bubbled up from nested menu items.
            if (e.OriginalSource == sender)
            {
                ((sender as FrameworkElement)?.DataContext as MenuItemVm)?.SubmenuOpenedCommand?.Execute(null);
            }
        }
    }
}
