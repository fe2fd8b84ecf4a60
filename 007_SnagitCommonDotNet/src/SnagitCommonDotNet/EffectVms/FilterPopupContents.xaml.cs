/*
 * Code-behind for the filter effect popup; the constructor only loads the XAML-defined content via
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace SnagitCommonDotNet
{
    namespace EffectVms
    {
        /// <summary>
        /// Interaction logic for FilterPopupContents.xaml
        /// </summary>
        public partial class FilterPopupContents : EffectPopupContents
        {
            public FilterPopupContents()
            {
                InitializeComponent();
            }
        }
    }
}
