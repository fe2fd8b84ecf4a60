/*
 * Code-behind for the rotation effect popup; the constructor only loads the XAML-defined content
 * via InitializeComponent.
 */
using System.Windows.Controls;

namespace SnagitCommonDotNet
{
    namespace EffectVms
    {
        /// <summary>
        /// Interaction logic for RotationPopupContents.xaml
        /// </summary>
        public partial class RotationPopupContents : EffectPopupContents
        {
            public RotationPopupContents()
            {
                InitializeComponent();
            }
        }
    }
}
