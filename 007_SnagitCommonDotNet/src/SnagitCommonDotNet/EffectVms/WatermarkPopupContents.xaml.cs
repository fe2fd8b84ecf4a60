/*
 * Code-behind for the watermark effect popup; the constructor only loads the XAML-defined content
 * via InitializeComponent.
 */
using System.Windows.Controls;

namespace SnagitCommonDotNet
{
    namespace EffectVms
    {
        /// <summary>
        /// Interaction logic for WatermarkPopupContents.xaml
        /// </summary>
        public partial class WatermarkPopupContents : EffectPopupContents
        {
            public WatermarkPopupContents()
            {
                InitializeComponent();
            }
        }
    }
}
