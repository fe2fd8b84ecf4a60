using System.Linq;
using EditorDotNet.Options;
using EditorDotNet.Utils;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.ProgramOutput;
using SnagitCommonDotNet.Utilities;
using WPFCommonViewModel.Command;

namespace EditorDotNet.Share
{
    /// <summary>
    /// The editor's sharing: runs an output on the documents the host gives for it, the share-link hotkey, the
    /// program output picker and the share preferences. The host calls it through IEditorShareManagerInterop.
    /// </summary>
    public sealed class EditorShareManager : IEditorShareManager, IEditorShareManagerInterop
    {
        private readonly IEditorShareManagerController _controller;
        private readonly IOutputManager _outputManager;
        private readonly IOutputterInterop _outputter;
        private readonly EditorStateManager _editorState;
        private readonly IParentWindowWrapper _parentWindow;
        private readonly OptionsDialogVm _options;
        private readonly ProgramOutputManager _programOutputs;
        private readonly SharingStateViewModel _sharingState;
        private int _sharesInProgress;

        public EditorShareManager(IEditorShareManagerController controller, IOutputManager outputManager, IOutputterInterop outputter,
            EditorStateManager editorState, IParentWindowWrapper parentWindow, OptionsDialogVm options, ProgramOutputManager programOutputs,
            SharingStateViewModel sharingState)
        {
            _controller = controller;
            _outputManager = outputManager;
            _outputter = outputter;
            _editorState = editorState;
            _parentWindow = parentWindow;
            _options = options;
            _programOutputs = programOutputs;
            _sharingState = sharingState;

            ViewModel = new EditorShareViewModel(
                outputManager.ViewModel,
                new RelayCommand<OutputViewModel>(Share, CanShare),
                new RelayCommand(() => _options.ShowOptions(EditorOptionsTab.Outputs)),
                new RelayCommand(_controller.ShowFileTypeDialog, () => _editorState.HasView),
                new RelayCommand(_controller.HelpShare),
                sharingState);
        }

        public EditorShareViewModel ViewModel { get; }

        /// <summary>An output can share when the editor shows documents and the output takes their kind.</summary>
        public bool CanShare(OutputViewModel output) =>
            output != null && output != OutputViewModel.None && (_editorState.HasView || _editorState.NumFilesSelected > 0) && !output.IsPendingUninstall;

        /// <summary>Gives each document the host lists for the output to the output.</summary>
        public void Share(OutputViewModel output)
        {
            if (!CanShare(output))
            {
                return;
            }

            var documents = _controller.GetDocumentInfo(output.PluginId ?? output.OutputId);
            if (documents == null || documents.Count == 0)
            {
                return;
            }

            _sharesInProgress++;
            try
            {
                foreach (var document in documents)
                {
                    _outputter.OutputAsync(output.OutputId, document);
                }
            }
            finally
            {
                _sharesInProgress--;
            }
        }

        public ProgramOutputSettings ShowSelectProgramOutputDialog() =>
            _programOutputs.ShowSelectProgramOutputDialog(DocumentShareType.ImageAndVideoShareType, _parentWindow.Handle);

        /// <summary>The share-link hotkey: shares through the share-link output when there is one.</summary>
        public void OnShareLinkHotkey()
        {
            var shareLink = _outputManager.ViewModel.ShareLinkOutput;
            if (shareLink != null && ShareUtils.CanShareLink(_editorState.IsImageView, shareLink, _sharingState.CurrentDocumentShareType))
            {
                Share(shareLink);
            }
        }

        /// <summary>An output is running (the outputter reports it in the sharing state) or documents are being handed to one.</summary>
        public bool IsSharingOngoing() => _sharesInProgress > 0 || (_sharingState?.OutputInProgress ?? false);
    }
}
