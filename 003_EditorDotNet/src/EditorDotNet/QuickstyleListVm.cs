/*
 * Observable list of quickstyles for one gallery; opt-in JSON serialization writes only the
 * Quickstyles collection, which is created once and never replaced.
 */
using System.Collections.ObjectModel;
using Newtonsoft.Json;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet
{
    [JsonObject(MemberSerialization.OptIn)]
    public class QuickstyleListVm : ViewModelBase
    {
        [JsonProperty]
        public ObservableCollection<PaintPropertiesVm> Quickstyles { get; } =
            new ObservableCollection<PaintPropertiesVm>();
    }
}
