/*
 * Code-behind for the page curl effect popup; the constructor only loads the XAML-defined content
 * via InitializeComponent.
 */
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet
{
    namespace EffectVms
    {
        /// <summary>
        /// Interaction logic for PageCurlPopupContents.xaml
        /// </summary>
        public partial class PageCurlPopupContents : EffectPopupContents
        {
            public PageCurlPopupContents()
            {
                InitializeComponent();
            }
        }
    }
}
