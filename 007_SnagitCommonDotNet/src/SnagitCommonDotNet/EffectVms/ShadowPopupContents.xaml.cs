/*
 * Code-behind for the shadow effect popup; the constructor only loads its XAML-defined content via
 * InitializeComponent.
 */
namespace SnagitCommonDotNet
{
    namespace EffectVms
    {
        /// <summary>
        /// Interaction logic for ShadowPopupContents.xaml
        /// </summary>
        public partial class ShadowPopupContents : EffectPopupContents
        {
            public ShadowPopupContents()
            {
                InitializeComponent();
            }
        }
    }
}
