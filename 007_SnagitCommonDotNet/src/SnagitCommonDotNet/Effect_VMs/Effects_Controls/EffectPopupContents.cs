/*
 * Base class for the effect popup controls, giving each an EffectPreviewContext view model.
 * Because the property is registered with Inherits, a value set on an ancestor reaches every
 * descendant element that hasn't set it locally.
 */
using System.Windows;
using System.Windows.Controls;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Base class for the contents of an effect popup.
    /// </summary>
    public class EffectPopupContents : UserControl
    {
        #region Dependency Properties

        /// <summary>
        /// The default is null. With Inherits, bindings inside a popup can read a preview view
        /// model set higher in the element tree.
        /// </summary>
        public static readonly DependencyProperty EffectPreviewContextProperty =
            DependencyProperty.Register("EffectPreviewContext", typeof(ViewModelBase), typeof(EffectPopupContents),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits));

        #endregion

        public ViewModelBase EffectPreviewContext
        {
            get
            {
                return (ViewModelBase) GetValue(EffectPreviewContextProperty);
            }
            set
            {
                SetValue(EffectPreviewContextProperty, value);
            }
        }

        public EffectPopupContents()
        {
        }
    }
}
