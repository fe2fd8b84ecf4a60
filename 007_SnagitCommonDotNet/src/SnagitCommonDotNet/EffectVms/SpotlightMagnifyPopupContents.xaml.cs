/*
 * Code-behind for the spotlight and magnify effect popup; the constructor only loads the
 * XAML-defined content via InitializeComponent.
 */
using System.Windows.Controls;

namespace SnagitCommonDotNet
{
    namespace EffectVms
    {
        /// <summary>
        /// Interaction logic for SpotlightMagnifyPopupContents.xaml
        /// </summary>
        public partial class SpotlightMagnifyPopupContents : EffectPopupContents
        {
            public SpotlightMagnifyPopupContents()
            {
                InitializeComponent();
            }
        }
    }
}
