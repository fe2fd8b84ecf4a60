/*
 * Data context for the feature switch window. Replacing the sequence of per-feature entries raises
 * change notification so the list rebinds.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using EditorDotNet.Options;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.TopPanel.Menu.Debug;

[ExcludeFromCodeCoverage]
internal sealed class FeatureSwitchWindowViewModel : ViewModelBase
{
    private IEnumerable<FeatureSwitchWindowEntryViewModel> _switches;

    public IEnumerable<FeatureSwitchWindowEntryViewModel> FeatureSwitches
    {
        get => _switches;
        set => SetProperty(ref _switches, value);
    }
}
