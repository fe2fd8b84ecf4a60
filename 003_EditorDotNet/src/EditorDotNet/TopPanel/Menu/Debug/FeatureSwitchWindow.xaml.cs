/*
 * Debug window that lists every SwitchedFeature value, each wrapped in an entry view model built
 * with the given feature switch, and sets that list as its data context.
 */
using System;
using System.Linq;
using System.Windows;
using EditorDotNet.Options;
using SnagitCommonDotNet.Controls;
using SnagitCommonDotNet.FeatureSwitch;

namespace EditorDotNet.TopPanel.Menu.Debug;

internal partial class FeatureSwitchWindow : CommonWindow
{
    public FeatureSwitchWindow(IFeatureSwitch featureSwitch)
    {
        InitializeComponent();
        // The Select is lazy: entries are created each time the view enumerates the sequence, not
        // once here.
        var viewModel = new FeatureSwitchWindowViewModel
                        {
                            FeatureSwitches = Enum.GetValues(typeof(SwitchedFeature))
                                                   .Cast<SwitchedFeature>()
                                                   .Select(x => new FeatureSwitchWindowEntryViewModel(x, featureSwitch))
                        };

        DataContext = viewModel;
    }
}
