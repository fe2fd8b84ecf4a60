/*
 * Picks the reason text shown while the share-link button is disabled. An enabled button, or any
 * binding still unset, gets no tooltip.
 */
using System.Linq;
using System.Windows;
using System.Windows.Data;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNetRes;

namespace EditorDotNet.TopPanel.Converters
{
    // Orders args: enabled, currentOutput, isAnyShareInProgress
    internal sealed class ShareLinkDisabledToolTipConverter : IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(values.Any(value => value == DependencyProperty.UnsetValue))
            {
                return null;
            }

            var isEnabled = (bool) values[0];
            if(isEnabled)
            {
                return null;
            }

            // The checks run in order, so "no file" outranks "multiple files", which outranks
            // "another share in progress". A disabled button that meets none of these gets no
            // text.
            var currentOutput = (DocumentShareType) values[1];
            if(currentOutput == DocumentShareType.None)
            {
                return Resources.ShareLinkNoFileToolTip;
            }
            if (currentOutput.HasFlag(DocumentShareType.Multiple))
            {
                return Resources.ShareLinkMultipleFilesToolTip;
            }
            if ((bool) values[2])
            {
                return Resources.ShareLinkOtherShareInProgressToolTip;
            }

            return null;
        }

        /// <summary>
        /// Returns null rather than throwing, unlike the other converters here.
        /// </summary>
        public object[] ConvertBack(object value, System.Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // We are not setting values this way
            return null;
        }
    }
}
