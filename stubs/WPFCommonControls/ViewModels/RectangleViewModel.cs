// Stand-in for the maker's WPFCommonControls.ViewModels.RectangleViewModel (library not available):
// a bindable rectangle.
using System.Windows;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonControls.ViewModels
{
    public class RectangleViewModel : ViewModelBase
    {
        private Rect _rect;

        public RectangleViewModel()
        {
        }

        public RectangleViewModel(Rect rect)
        {
            _rect = rect;
        }

        public Rect Rect
        {
            get => _rect;
            set => SetProperty(ref _rect, value);
        }

        /// <summary>Drops the listeners of this rectangle.</summary>
        public void Cleanup()
        {
        }
    }
}
