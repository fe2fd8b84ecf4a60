/*
 * Decides whether the share-link action is enabled. Any unset binding gives false and a true
 * override flag gives true; otherwise the first three values are passed to
 * ShareUtils.CanShareLink.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNetRes;

namespace EditorDotNet.TopPanel.Converters
{
    // Orders args: isEditingImage, currentOutputSettings, supportedCaptureOutputs, supportIgnoreDefaults (optional - default false)
    internal sealed class ShareLinkIsEnabledConverter : IMultiValueConverter
    {
        public object Convert(object[] values, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if(values.Any(value => value == DependencyProperty.UnsetValue))
            {
                return false;
            }

            var isEditingImage = (bool) values[0];
            // A null output passes through this cast unchanged and reaches CanShareLink as null.
            var currentOutputSetting = (OutputViewModel) values[1];
            var supportedCaptureOutputs = (DocumentShareType) values[2];
            // The fourth value is optional; when it is missing or is not a bool, it counts as
            // false and the normal check applies.
            var ignoreDefaultsOptional = values.Length > 3 && (values[3] is bool && (bool) values[3]);

            if(ignoreDefaultsOptional)
            {
                return true;
            }

            return EditorDotNet.Share.ShareUtils.CanShareLink(isEditingImage, currentOutputSetting, supportedCaptureOutputs);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
