using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.TechSmithServerEnvironment;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using WPFCommonViewModel.Command;

namespace EditorDotNet.TopPanel.Menu.Debug
{
    /// <summary>
    /// The editor's debug menu: the undo stack window (the host feeds it through IDebugMenuInterop), feature
    /// switches, the smart-redact test window, the server environment, tracking sync and the host's test actions.
    /// </summary>
    internal sealed class DebugMenu : IDebugMenu
    {
        private readonly IDebugMenuController _controller;
        private readonly IFeatureSwitch _featureSwitch;
        private readonly IParentWindowWrapper _parentWindow;
        private bool _undoStackShown;

        public DebugMenu(IDebugMenuController controller, IFeatureSwitch featureSwitch, ITrackerbirdController trackerbird, IParentWindowWrapper parentWindow)
        {
            _controller = controller;
            _featureSwitch = featureSwitch;
            _parentWindow = parentWindow;

            ViewModel = new DebugMenuViewModel
            {
                ShowUndoStackCommand = new RelayCommand(ShowUndoStack),
                ShowFeatureSwitchesCommand = new RelayCommand(ShowFeatureSwitches),
                ShowSmartRedactTestsWindowCommand = new RelayCommand(ShowSmartRedactTests),
                SyncTrackingDataCommand = new RelayCommand(() => trackerbird.SyncWithServer(true)),
                OpenHdrCaptureCommand = new RelayCommand(_controller.OpenHdrCapture),
                SimulatePainterExceptionCommand = new RelayCommand(_controller.SimulatePainterException),
            };
            ViewModel.SetServerEnvironmentCommand = new RelayCommand<ServerEnvironment>(environment => ViewModel.SelectedEnvironment = environment);
            ViewModel.KeepTemporaryFilesWhenSharingCommand = new RelayCommand(() => ViewModel.KeepTemporaryFilesWhenSharing = !ViewModel.KeepTemporaryFilesWhenSharing);
        }

        public DebugMenuViewModel ViewModel { get; }

        /// <summary>What the undo stack window shows: the operations done (up to the current one) and those that can be redone.</summary>
        internal UndoStackVm UndoStack { get; } = new UndoStackVm();

        /// <summary>The host sends the undo stack only while its window is shown.</summary>
        public bool ShouldUpdateUndoStack() => _undoStackShown;

        public void UpdateUndoStack(List<UndoStackEntry> stack, int currentOperationIndex)
        {
            // A null stack is shown as empty.
            stack = stack ?? new List<UndoStackEntry>();
            // This is the number of entries done, clamped to 0..Count. With 5 entries and index 2,
            // entries 0–2 go to the undo list and 3–4 to redo. Index -1 puts all of them in redo,
            // and an index past the end puts all of them in undo.
            var done = System.Math.Max(0, System.Math.Min(stack.Count, currentOperationIndex + 1));
            UndoStack.UndoStack = new ObservableCollection<UndoStackEntry>(stack.Take(done));
            UndoStack.RedoStack = new ObservableCollection<UndoStackEntry>(stack.Skip(done));
        }

        /// <summary>The feature switches the window lists (every switched feature, on or off).</summary>
        internal IEnumerable<FeatureSwitchWindowEntryViewModel> FeatureSwitches() =>
            System.Enum.GetValues(typeof(SwitchedFeature)).Cast<SwitchedFeature>().Select(f => new FeatureSwitchWindowEntryViewModel(f, _featureSwitch));

        private void ShowUndoStack()
        {
            var window = new UndoStackWindow { DataContext = UndoStack };
            window.Closed += (s, e) => _undoStackShown = false;
            // The flag is set before asking the controller for the stack, so ShouldUpdateUndoStack
            // already returns true when the host sends it. Closing the window stops the updates.
            _undoStackShown = true;
            window.Show(_parentWindow.Handle);
            _controller.UpdateUndoStack();
        }

        /// <summary>
        /// This window is modal over the editor window.
        /// </summary>
        private void ShowFeatureSwitches() => new FeatureSwitchWindow(_featureSwitch).ShowDialog(_parentWindow.Handle);

        /// <summary>
        /// Unlike the other two windows, this one is not parented to the editor window.
        /// </summary>
        private void ShowSmartRedactTests() =>
            new SmartRedactTestWindow { DataContext = new SmartRedactTestWindowVm(_controller) }.Show();
    }
}
