/*
 * Maps zoom percentages to slider positions and back while the resolved ZoomVm snaps to ticks,
 * pairing ZoomLevels[i] with ZoomTicks[i]. With no view model, snapping off, or a value absent
 * from the list, the value passes through unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using static TechSmith.DependencyInjection.Dependency;

namespace EditorDotNet.Zoom
{
	[ValueConversion(typeof(int), typeof(double))]
	public class ZoomValueConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var viewModel = DependencyContainer.Resolve<ZoomVm>();
			if (viewModel != null && viewModel.ZoomModeSnapToTicks)
			{
				var index = viewModel.ZoomLevels.IndexOf((int)value);
				if (index >= 0)
				{
					return viewModel.ZoomTicks[index];
				}
			}

			return value;
		}

		public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
		{
			var viewModel = DependencyContainer.Resolve<ZoomVm>();
			if (viewModel != null && viewModel.ZoomModeSnapToTicks)
			{
				// Needs an exact double match, so a slider value lying between ticks is returned
				// as is.
				var index = viewModel.ZoomTicks.IndexOf((double)value);
				if (index >= 0)
				{
					return viewModel.ZoomLevels[index];
				}
			}

			return value;
		}
	}
}
