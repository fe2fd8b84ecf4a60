/*
 * Code-behind for the caption effect popup, adding a boolean AllowPrompt dependency property that
 * XAML can bind to. The constructor only loads the markup.
 */
using System.Windows;

namespace SnagitCommonDotNet.EffectVms
{

    /// <summary>
    /// Interaction logic for CaptionPopupContents.xaml
    /// </summary>
    public partial class CaptionPopupContents : EffectPopupContents
    {
        #region Dependency Properties

        /// <summary>
        /// Unless something sets it, AllowPrompt is true. The registered name "AllowPrompt" must
        /// match the CLR wrapper below for XAML to use it.
        /// </summary>
        public static readonly DependencyProperty AllowPromptProperty =
            DependencyProperty.Register("AllowPrompt", typeof(bool), typeof(CaptionPopupContents),
                new PropertyMetadata(true));

        #endregion

        public CaptionPopupContents()
        {
            InitializeComponent();
        }

        public bool AllowPrompt
        {
            get
            {
                return (bool)GetValue(AllowPromptProperty);
            }
            set
            {
                SetValue(AllowPromptProperty, value);
            }
        }
    }
}
