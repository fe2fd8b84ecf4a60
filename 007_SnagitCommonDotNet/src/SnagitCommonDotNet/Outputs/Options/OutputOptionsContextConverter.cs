/*
 * One-way WPF converter that picks the content shown for an output's options: its options object
 * when one is set, otherwise the output view model itself.
 */
using System;
using System.Windows.Data;
using System.Globalization;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.Outputs.Options
{
    [ValueConversion(typeof(OutputViewModel), typeof(ViewModelBase))]
    internal class OutputOptionsContextConverter : IValueConverter
    {

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Any input that is not an OutputViewModel, null included, gives null.
            var vm = value as OutputViewModel;
            if (vm != null)
            {
                // Return the contained options control, or the output vm as a fallback.
                return vm.Options != null ? vm.Options : (object)vm;
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only one-way bindings can use this converter; converting back always throws.
            throw new NotSupportedException();
        }
    }
}
