/*
 * Holds the Create drop-down's state: its menu items, a flag for combining images, and whether the
 * popup is open. The toggle command flips IsCreatePopupOpen and is disabled while the editor state
 * reports a COM capture as active.
 */
using System.Collections.ObjectModel;
using EditorDotNet.Utils;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.TopPanel.CreateMenu
{
    /// <summary>The top panel's Create button: its drop-down items (new template, video from images) and whether it is open.</summary>
    public sealed class CreateMenuVm : ViewModelBase
    {
        private readonly EditorStateManager _editorState;
        private bool _isCreatePopupOpen;
        private RelayCommand _toggleCreatePopupCommand;

        public CreateMenuVm(bool isCombineImagesEnabled, EditorStateManager editorState)
        {
            IsCombineImagesEnabled = isCombineImagesEnabled;
            _editorState = editorState;
        }

        public bool IsCombineImagesEnabled { get; }

        public ObservableCollection<CreateMenuItemVm> MenuItems { get; } = new ObservableCollection<CreateMenuItemVm>();

        public bool IsCreatePopupOpen
        {
            get => _isCreatePopupOpen;
            set => SetProperty(ref _isCreatePopupOpen, value);
        }

        /// <summary>
        /// Made once on first read; its can-execute reads the editor state each time it is queried.
        /// </summary>
        public RelayCommand ToggleCreatePopupCommand =>
            _toggleCreatePopupCommand ?? (_toggleCreatePopupCommand = new RelayCommand(() => IsCreatePopupOpen = !IsCreatePopupOpen, () => !_editorState.ComCaptureActive));
    }
}
