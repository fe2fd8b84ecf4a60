/*
 * Holds the values that the new image dialog edits: width, height and background colour. Each
 * raises a change notification through SetProperty. The type also defines fixed size limits and a
 * command that closes a colour picker.
 */
using System.Windows.Media;
using WPFCommonControls;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.NewImageDialog
{
    public class NewImageDialogVm : ViewModelBase
    {
        private int _height;
        private int _width;
        private Color _backgroundColor;
        private RelayCommand<ColorPicker> _closeColorPickerCommand;

        public int Height
        {
            get { return _height; }
            set { SetProperty(ref _height, value, nameof(Height)); }
        }

        public int Width
        {
            get { return _width; }
            set { SetProperty(ref _width, value, nameof(Width)); }
        }

        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set { SetProperty(ref _backgroundColor, value, nameof(BackgroundColor)); }
        }

        /// <summary>
        /// Both dimensions are limited to 1 through 25000 pixels, and since these are static the
        /// same bounds apply to every dialog instance.
        /// </summary>
        public static int ImageWidthMin => 1;

        public static int ImageWidthMax => 25000;

        public static int ImageHeightMin => 1;

        public static int ImageHeightMax => 25000;

        /// <summary>
        /// The command is built on first read and cached, so every later read returns the same
        /// instance; a null picker argument is ignored.
        /// </summary>
        public RelayCommand<ColorPicker> CloseColorPickerCommand => _closeColorPickerCommand ?? (_closeColorPickerCommand = new RelayCommand<ColorPicker>(colorPicker =>
        {
            if(colorPicker != null)
            {
                colorPicker.IsPickerOpen = false;
            }
        }));
    }
}
