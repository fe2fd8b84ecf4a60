/*
 * Code-behind for the scale effect popup; the constructor only loads the XAML-defined content via
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace SnagitCommonDotNet
{
    namespace EffectVms
    {
        /// <summary>
        /// Interaction logic for ScalePopupContents.xaml
        /// </summary>
        public partial class ScalePopupContents : EffectPopupContents
        {
            public ScalePopupContents()
            {
                InitializeComponent();
            }
        }
    }
}
