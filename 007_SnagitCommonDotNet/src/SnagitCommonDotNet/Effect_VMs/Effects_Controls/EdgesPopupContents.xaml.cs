/*
 * Code-behind for the edges effect popup; the constructor only loads its XAML markup.
 */
namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Interaction logic for EdgesPopupContents.xaml
    /// </summary>
    public partial class EdgesPopupContents : EffectPopupContents
    {
        #region Construction

        public EdgesPopupContents()
        {
            InitializeComponent();
        }

        #endregion
    }
}
