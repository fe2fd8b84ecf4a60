/*
 * Code-behind for the border effect popup; the constructor only loads its XAML, and
 * EffectPreviewContext comes from EffectPopupContents.
 */
namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Interaction logic for BorderPopupContents.xaml
    /// </summary>
    public partial class BorderPopupContents : EffectPopupContents
    {

        #region Construction

        public BorderPopupContents()
        {
            InitializeComponent();
        }

        #endregion
    }
}
