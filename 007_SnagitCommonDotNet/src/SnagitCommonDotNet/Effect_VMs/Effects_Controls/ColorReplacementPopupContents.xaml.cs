/*
 * Code-behind for the color replacement popup; the constructor only loads its XAML markup.
 */
namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Interaction logic for ColorReplacementPopupContents.xaml
    /// </summary>
    public partial class ColorReplacementPopupContents : EffectPopupContents
    {
        #region Construction

        public ColorReplacementPopupContents()
        {
            InitializeComponent();
        }

        #endregion
    }
}
