using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.OCR
{
    /// <summary>The text Grab Text found, as the editor shows it.</summary>
    public class OcrResultVm : ViewModelBase
    {
        private string _text;
        private bool _isVisible;

        public string Text
        {
            get => _text;
            // Set through SetProperty so bound views see the change. Text and IsVisible are
            // independent, so clearing Text does not hide the view.
            set => SetProperty(ref _text, value);
        }

        public bool IsVisible
        {
            get => _isVisible;
            set => SetProperty(ref _isVisible, value);
        }
    }
}
