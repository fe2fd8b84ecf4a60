/*
 * Bindable counterpart of a redaction category. NbMatches and Enabled go through SetProperty for
 * change notification. Category and Description are plain auto-properties that raise nothing when
 * reassigned.
 */
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.ToolProperties.SmartRedact
{
    public class SmartRedactCategoryVm : ViewModelBase
    {
        public SmartRedactCategory Category { get; set; }
        public string Description { get; set; }

        private int _nbMatches;
        public int NbMatches
        {
            get { return _nbMatches; }
            set { SetProperty(ref _nbMatches, value); }
        }

        private bool _enabled;
        public bool Enabled
        {
            get { return _enabled; }
            set { SetProperty(ref _enabled, value); }
        }
    }
}
