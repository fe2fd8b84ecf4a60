/*
 * Wraps an OutputViewModel in a new output-type ToolBarItemVm that carries only its OutputId. Any
 * other input, including null, converts to null, and converting back throws.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using SnagitCommonDotNet.Outputs;

namespace EditorDotNet.TopPanel.Converters
{
	public class OutputToToolBarItemConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var output = value as OutputViewModel;
			if(output == null)
			{
				return null;
			}

			return new ToolBarItemVm()
			{
				ItemType = ToolBarItemType.Output,
				OutputId = output.OutputId
			};
		}
		
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
