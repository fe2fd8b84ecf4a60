// Stand-in for the maker's WPFCommonControls.ColorVm (library not available): a bindable colour,
// one entry of a colour palette (the editor's simplify colours).
using System.Windows.Media;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonControls
{
    public class ColorVm : ViewModelBase
    {
        private Color _color;

        public ColorVm()
        {
        }

        public ColorVm(Color color)
        {
            _color = color;
        }

        public Color Color
        {
            get => _color;
            set => SetProperty(ref _color, value);
        }
    }
}
