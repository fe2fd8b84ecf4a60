/*
 * Code-behind for the share history window. After the XAML loads, the constructor makes the given
 * ShareHistoryVm its DataContext.
 */
using System.Windows;
using System.Windows.Controls;

namespace SnagitCommonDotNet.ShareHistory
{
    public partial class ShareHistoryWindow : Window
    {
        #region Constructors

        public ShareHistoryWindow(ShareHistoryVm model)
        {
            InitializeComponent();
            DataContext = model;
        }

        #endregion
    }
}
