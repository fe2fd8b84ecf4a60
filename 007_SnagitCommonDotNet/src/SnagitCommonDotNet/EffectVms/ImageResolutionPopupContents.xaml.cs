/*
 * Code-behind for the image resolution effect popup; the constructor only loads the XAML-defined
 * content via InitializeComponent.
 */
using System.Windows.Controls;

namespace SnagitCommonDotNet
{
    namespace EffectVms
    {
        /// <summary>
        /// Interaction logic for ImageResolutionPopupContents.xaml
        /// </summary>
        public partial class ImageResolutionPopupContents : EffectPopupContents
        {
            public ImageResolutionPopupContents()
            {
                InitializeComponent();
            }
        }
    }
}
