/*
 * Holds the state of a canvas resize: the current size, the requested new size, the image anchor
 * position and a pixel limit. The Display properties and the Min/Max bounds show the new size
 * either as absolute pixels or, in relative mode, as the change from the current size. Their
 * setters convert back to absolute values. Each raw setter raises change notices for the derived
 * properties that read it, so bound views refresh.
 */
using System.Windows;
using WPFCommonControls;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.ResizeCanvasDialog
{
    internal class ResizeCanvasVm : ViewModelBase
    {
        private bool _useRelativeDimensions;
        private int _width;
        private int _height;
        private int _newWidth;
        private int _newHeight;
        private Direction _imagePosition = Direction.MiddleCenter;
        private double _pixelMax;

        public bool UseRelativeDimensions
        {
            get => _useRelativeDimensions;
            set
            {
                if (!SetProperty(ref _useRelativeDimensions, value))
                {
                    return;
                }

                // Switching mode changes what every Display and bound property returns, so all six
                // are re-announced.
                OnPropertyChanged(nameof(DisplayWidth));
                OnPropertyChanged(nameof(DisplayHeight));
                OnPropertyChanged(nameof(HeightMin));
                OnPropertyChanged(nameof(WidthMin));
                OnPropertyChanged(nameof(HeightMax));
                OnPropertyChanged(nameof(WidthMax));
            }
        }

        public int Width
        {
            get => _width;
            set
            {
                if (SetProperty(ref _width, value))
                {
                    OnPropertyChanged(nameof(DisplayWidth));
                }
            }
        }

        public int Height
        {
            get => _height;
            set
            {
                if (SetProperty(ref _height, value))
                {
                    OnPropertyChanged(nameof(DisplayHeight));
                }
            }
        }

        public int NewWidth
        {
            get => _newWidth;
            set
            {
                if (SetProperty(ref _newWidth, value))
                {
                    OnPropertyChanged(nameof(DisplayWidth));
                }
            }
        }

        public int NewHeight
        {
            get => _newHeight;
            set
            {
                if (SetProperty(ref _newHeight, value))
                {
                    OnPropertyChanged(nameof(DisplayHeight));
                }
            }
        }

        public int DisplayWidth
        {
            // Example: with Width 800 and NewWidth 1000, this shows 200 in relative mode and 1000
            // otherwise.
            get => UseRelativeDimensions ? NewWidth - Width : NewWidth;
            // Converts the shown value back to absolute: with Width 800, entering -100 in relative
            // mode sets NewWidth to 700.
            set => NewWidth = UseRelativeDimensions ? Width + value : value;
        }

        public int DisplayHeight
        {
            get => UseRelativeDimensions ? NewHeight - Height : NewHeight;
            set => NewHeight = UseRelativeDimensions ? Height + value : value;
        }

        /// <summary>
        /// The bounds keep the absolute result between 1 and PixelMax. A relative minimum of
        /// -Height + 1 means NewHeight is at least 1.
        /// </summary>
        public int HeightMin => UseRelativeDimensions ? -Height + 1 : 1;

        public int WidthMin => UseRelativeDimensions ? -Width + 1 : 1;

        /// <summary>
        /// The cast cuts the double limit down to a whole pixel count.
        /// </summary>
        public int HeightMax => UseRelativeDimensions ? -Height + (int)PixelMax : (int)PixelMax;

        public int WidthMax => UseRelativeDimensions ? -Width + (int)PixelMax : (int)PixelMax;

        public double PixelMax
        {
            get => _pixelMax;
            set => SetProperty(ref _pixelMax, value);
        }

        public Direction ImagePosition
        {
            get => _imagePosition;
            set => SetProperty(ref _imagePosition, value);
        }
    }
}
