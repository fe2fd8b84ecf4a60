/*
 * View model for the program-editing dialog. It wraps the collection it is given, so the add and
 * remove commands change that same instance. The browse command writes a chosen file path into the
 * selected entry.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.ViewModel;
using WPFCommonViewModel.Command;

namespace SnagitCommonDotNet.ProgramOutput
{
    public class ManageProgramsVm : ViewModelBase
    {
        #region Member

        ProgramOutputSettings _selectedSettings;
        ObservableCollection<ProgramOutputSettings> _programs;
        RelayCommand _addNewProgramCommand;
        RelayCommand<ProgramOutputSettings> _removeProgramSettingsCommand;
        RelayCommand _browseForExecutableCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// Keeps the caller's collection as it is. ProgramOutputManager passes its own
        /// ProgramOutputs, so edits show up there at once and are undone only when it reloads from
        /// disk.
        /// </summary>
        public ManageProgramsVm(ObservableCollection<ProgramOutputSettings> programs)
        {
            Programs = programs;
        }

        #endregion

        #region Properties

        public ProgramOutputSettings SelectedSettings
        {
            get { return _selectedSettings; }
            set { SetProperty(ref _selectedSettings, value, nameof(SelectedSettings)); }
        }

        public ObservableCollection<ProgramOutputSettings> Programs
        {
            get { return _programs; }
            set { SetProperty(ref _programs, value, nameof(Programs)); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Each command is created on first access and cached in its field, so every binding
        /// receives the same instance.
        /// </summary>
        public RelayCommand AddNewProgramCommand => _addNewProgramCommand ?? (_addNewProgramCommand = new RelayCommand(() =>
        {
            // A new entry gets the ProgramOutputSettings defaults (image output and a quoted
            // capture file name parameter) and has no executable.
            Programs.Add(
                    new ProgramOutputSettings
                    {
                        DisplayName = Resources.NewProgramOutput,
                    });
        }));

        /// <summary>
        /// Removing an entry that is not in the list changes nothing.
        /// </summary>
        public RelayCommand<ProgramOutputSettings> RemoveProgramSettingsCommand => _removeProgramSettingsCommand ?? (_removeProgramSettingsCommand = new RelayCommand<ProgramOutputSettings>(settings => Programs.Remove(settings)));

        public RelayCommand BrowseForExecutableCommand => _browseForExecutableCommand ?? (_browseForExecutableCommand = new RelayCommand(() =>
          {
              OpenFileDialog dialog = new OpenFileDialog();
              // The file dialog opens even when nothing is selected; in that case the chosen path
              // is dropped.
              if (dialog.ShowDialog() == DialogResult.OK && SelectedSettings != null)
              {
                  // The dialog allows a single selection by default, so this is the one chosen
                  // file.
                  SelectedSettings.Executable = dialog.FileNames.FirstOrDefault();
              }
          }));

        #endregion
    }
}
