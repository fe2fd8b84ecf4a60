using SnagitCommonDotNet.FeatureSwitch;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.TopPanel.Menu.Debug
{
    /// <summary>One feature switch in the debug menu's window: its name and whether it is on (changing it switches it).</summary>
    internal sealed class FeatureSwitchWindowEntryViewModel : ViewModelBase
    {
        private readonly IFeatureSwitch _featureSwitch;

        public FeatureSwitchWindowEntryViewModel(SwitchedFeature feature, IFeatureSwitch featureSwitch)
        {
            Feature = feature;
            _featureSwitch = featureSwitch;
        }

        public SwitchedFeature Feature { get; }

        public string Name => Feature.ToString();

        public bool IsEnabled
        {
            // The value is read from the switch every time; nothing is cached here.
            get => _featureSwitch.IsFeatureEnabled(Feature);
            set
            {
                // Setting the current value again writes nothing and raises no change.
                if (value != IsEnabled)
                {
                    _featureSwitch.SetFeatureSwitchEnabled(Feature, value);
                    OnPropertyChanged();
                }
            }
        }
    }
}
