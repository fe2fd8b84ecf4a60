/*
 * Builds the tooltip for a disabled output from three values: its enabled state, the currently
 * allowed share types and, when a third value is given, all share types.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNetRes;

namespace EditorDotNet.TopPanel.Converters {
	class OutputTooltipConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			if(values.Any(value => value == DependencyProperty.UnsetValue)) {
				return null;
			}

			var isEnabled = (bool)values[0];
			var currentAllowedOutputs = (DocumentShareType)values[1];
			// An enabled output or a None allowed set gets no tooltip; with only two values
			// nothing is returned either.
			if(isEnabled || currentAllowedOutputs == DocumentShareType.None) {
				return null;
			}

			if(values.Length == 3) {
				var allOutputs = (DocumentShareType)values[2];
				// Keeps the flags that are allowed now but absent from allOutputs; for example,
				// allowed Video|Image with allOutputs set to Image leaves Video. The checks below
				// then pick one message, Video first and Multiple last.
				var outputEnableFlags = currentAllowedOutputs & ~allOutputs;
				if(outputEnableFlags.HasFlag(DocumentShareType.Video)) {
					return string.Format(Resources.DisabledOutputTooltip, Resources.DocTypeVideo);
				}
				if(outputEnableFlags.HasFlag(DocumentShareType.AnimatedGif)) {
					return string.Format(Resources.DisabledOutputTooltip, Resources.DocTypeAnimatedGIF);
				}
				if(outputEnableFlags.HasFlag(DocumentShareType.Image)) {
					return string.Format(Resources.DisabledOutputTooltip, Resources.DocTypeImage);
				}
				if(outputEnableFlags.HasFlag(DocumentShareType.Multiple)) {
					return string.Format(Resources.DisabledOutputTooltip, Resources.DocTypeMultiple);
				}
			}

			return null;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
	}
}
