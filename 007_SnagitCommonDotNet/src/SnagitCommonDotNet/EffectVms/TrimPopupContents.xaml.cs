/*
 * Code-behind for the trim effect popup; the constructor only loads the XAML-defined content via
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace SnagitCommonDotNet
{
    namespace EffectVms
    {
        /// <summary>
        /// Interaction logic for TrimPopupContents.xaml
        /// </summary>
        public partial class TrimPopupContents : EffectPopupContents
        {
            public TrimPopupContents()
            {
                InitializeComponent();
            }
        }
    }
}
