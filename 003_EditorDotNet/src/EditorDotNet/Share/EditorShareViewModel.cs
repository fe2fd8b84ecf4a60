using System.Windows.Input;
using SnagitCommonDotNet.Outputs;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.Share
{
    /// <summary>What the share menu, the share button and the toolbar bind to: the outputs and the commands on them.</summary>
    public sealed class EditorShareViewModel : ViewModelBase
    {
        public EditorShareViewModel(OutputsViewModel outputsVm, ICommand activateOutputCommand,
            ICommand showOutputPreferencesCommand, ICommand outputsFileTypeCommand, ICommand helpShareCommand, SharingStateViewModel sharingState)
        {
            OutputsVm = outputsVm;
            ActivateOutputCommand = activateOutputCommand;
            ShowOutputPreferencesCommand = showOutputPreferencesCommand;
            OutputsFileTypeCommand = outputsFileTypeCommand;
            HelpShareCommand = helpShareCommand;
            SharingState = sharingState;
        }

        public OutputsViewModel OutputsVm { get; }

        /// <summary>Shares the selected documents through the output given as parameter (an OutputViewModel).</summary>
        public ICommand ActivateOutputCommand { get; }

        public ICommand ShowOutputPreferencesCommand { get; }

        public ICommand OutputsFileTypeCommand { get; }

        public ICommand HelpShareCommand { get; }

        /// <summary>What is being shared: the current documents' share type and whether an output is running.</summary>
        public SharingStateViewModel SharingState { get; }
    }
}
