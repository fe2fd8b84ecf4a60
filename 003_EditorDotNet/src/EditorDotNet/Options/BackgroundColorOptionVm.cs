/*
 * Holds one named background color choice as a view-model, plus whether its color swatch is shown;
 * each property stores through the base class's SetProperty, and the constructor sets all three.
 */
using System.Windows;
using System.Windows.Media;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.Options
{
    public class BackgroundColorOptionVm : ViewModelBase
    {
        private string _name;
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                SetProperty(ref _name, value);
            }
        }

        private Color _color;
        public Color Color
        {
            get
            {
                return _color;
            }
            set
            {
                SetProperty(ref _color, value);
            }
        }

        private Visibility _visibility;
        public Visibility SwatchVisibility
        {
            get
            {
                return _visibility;
            }
            set
            {
                SetProperty(ref _visibility, value);
            }
        }

        public BackgroundColorOptionVm(string name, Color color)
        {
            Name = name;
            // Rebuilds the color from its byte alpha, red, green and blue channels, so the alpha
            // is kept along with the other three.
            Color = Color.FromArgb(color.A, color.R, color.G, color.B);
            // Each new option starts with its swatch visible; callers can hide it later through
            // SwatchVisibility.
            SwatchVisibility = System.Windows.Visibility.Visible;
        }
    }
}
