/*
 * Code-behind for the color adjustment popup; the constructor only loads its XAML markup.
 */
namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Interaction logic for ColorAdjustmentPopupContents.xaml
    /// </summary>
    public partial class ColorAdjustmentPopupContents : EffectPopupContents
    {
        #region Construction

        public ColorAdjustmentPopupContents()
        {
            InitializeComponent();
        }

        #endregion
    }
}
