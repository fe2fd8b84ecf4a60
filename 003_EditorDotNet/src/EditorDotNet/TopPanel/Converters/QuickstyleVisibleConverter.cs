using System;
using System.Windows.Data;
using ToolsManager;

namespace EditorDotNet.TopPanel.Converters {
	/// <summary>
	/// This converter determines quickstyle's visibility
	/// from the loading, library mode, error and quickstyle
	/// availability states, and the current tool mode.
	/// </summary>
	class QuickstyleVisibleConverter : IMultiValueConverter {
		public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
			var loadingFinished = (bool)values[0];
			var isLibraryMode = (bool)values[1];
			var hasError = (bool)values[2];
			var canUseQuickStyle = (bool)values[3];
			if(loadingFinished && isLibraryMode && !hasError && canUseQuickStyle) {
				var toolMode = (ToolMode)values[4];

				return (toolMode != ToolMode.VectorSelection &&
						toolMode != ToolMode.Crop &&
						toolMode != ToolMode.CutOut &&
						toolMode != ToolMode.Selection &&
						toolMode != ToolMode.Eraser);
			}
			else {
				return false;
			}
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) {
			throw new NotImplementedException();
		}
	}
}
