/*
 * Code-behind for the perspective effect popup; the constructor only loads the XAML-defined
 * content via InitializeComponent.
 */
using System.Windows.Controls;

namespace SnagitCommonDotNet
{
    namespace EffectVms
    {
        /// <summary>
        /// Interaction logic for PerspectivePopupContents.xaml
        /// </summary>
        public partial class PerspectivePopupContents : EffectPopupContents
        {
            public PerspectivePopupContents()
            {
                InitializeComponent();
            }
        }
    }
}
