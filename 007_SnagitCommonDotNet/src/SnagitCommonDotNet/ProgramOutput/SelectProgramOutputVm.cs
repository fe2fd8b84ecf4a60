/*
 * View model for picking one program output for a share type. It holds the filtered list and the
 * selection. Its command opens the manage dialog through ProgramOutputManager, then rebuilds the
 * list and tries to keep the earlier choice.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using SnagitCommonDotNet.Outputs;
using WPFCommonViewModel.ViewModel;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.ProgramOutput
{
    internal class SelectProgramOutputVm : ViewModelBase
    {
        #region Members

        private readonly Window _window;
        private readonly ProgramOutputManager _manager;
        /// <summary>
        /// The share type is kept so the list can be filtered again after the programs are edited.
        /// </summary>
        private DocumentShareType _shareType;
        private ObservableCollection<ProgramOutputSettings> _programs;
        private ProgramOutputSettings _selectedSettings;
        private RelayCommand _showManageProgramsDialog;

        #endregion

        #region Constructors

        public SelectProgramOutputVm(Window window, ProgramOutputManager programOutputManager)
        {
            _window = window;
            _manager = programOutputManager;
        }

        #endregion

        #region Properties

        public DocumentShareType ShareType
        {
            get { return _shareType; }
            set { SetProperty(ref _shareType, value, nameof(ShareType)); }
        }

        public ObservableCollection<ProgramOutputSettings> Programs
        {
            get { return _programs; }
            set { SetProperty(ref _programs, value, nameof(Programs)); }
        }

        public ProgramOutputSettings SelectedSettings
        {
            get { return _selectedSettings; }
            set { SetProperty(ref _selectedSettings, value, nameof(SelectedSettings)); }
        }

        #endregion

        #region Commands

        public RelayCommand ShowManageProgramsDialog => _showManageProgramsDialog ?? (_showManageProgramsDialog = new RelayCommand(() =>
        {
            _manager.ShowManagePrograms();
            // The selection is captured before Programs is replaced; after a reload the old object
            // is not in the new list, so it is matched by IsConsistent.
            var oldSelection = SelectedSettings;
            Programs = _manager.GetProgramsForShareType(ShareType);
            // Falls back to the first entry, or null if the list is empty. For example, if the
            // chosen entry's executable was edited, no match is found and the first item is
            // selected.
            SelectedSettings = Programs.FirstOrDefault(item => item.IsConsistent(oldSelection)) ?? Programs.FirstOrDefault();
        }));

        #endregion
    }
}
