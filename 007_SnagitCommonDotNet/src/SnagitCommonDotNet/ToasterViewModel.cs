/*
 * Plain data that the toaster popup binds to: texts, icon, flags that show the buttons, and their
 * commands. The popup's placement code also reads the size constants to put it at the bottom-right
 * of the work area.
 */
using System.Windows.Media.Imaging;

using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet
{
    public class ToasterViewModel
    {
        public const double ToasterHeight = 100;
        public const double ToasterWidth = 400;

        public string Title { get; set; }

        public string Body { get; set; }

        public BitmapSource Icon { get; set; }

        public bool CanViewOutput { get; set; }

        public bool CanGetLink { get; set; }

        public RelayCommand ViewOutputCommand { get; set; }

        public RelayCommand GetLinkCommand { get; set; }
    }
}
