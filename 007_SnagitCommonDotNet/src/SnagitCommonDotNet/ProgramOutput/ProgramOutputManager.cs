/*
 * Keeps the list of external programs a capture can be sent to, stored as XML in the user settings
 * directory. On construction it builds a built-in list, loads the saved file (which replaces that
 * list if the file exists), drops entries whose executable the controller cannot find, and saves
 * the result. Every load and save runs under one named mutex, so other users of that mutex do not
 * touch the file at the same time. Both dialogs load from disk first and edit ProgramOutputs in
 * place; ShowManagePrograms then either saves the edits or reloads to discard them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.ViewModel;

namespace SnagitCommonDotNet.ProgramOutput
{
    public class ProgramOutputManager : ViewModelBase
    {
        #region Constants

        private const string ProgramFileName = "ProgramOutputs.xml";

        #endregion

        #region Fields

        private readonly IProgramOutputManagerController _controller;
        private readonly ISnagitPaths _snagitPaths;
        private readonly ParentHandleProvider _handleProvider;
        private readonly XmlSerializer _customPgmSerializer;
        private ObservableCollection<ProgramOutputSettings> _programOutputs;

        #endregion

        #region Constructors

        public ProgramOutputManager(IProgramOutputManagerController controller, ISnagitPaths snagitPaths, ParentHandleProvider handleProvider)
        {
            _controller = controller;
            _snagitPaths = snagitPaths;
            _handleProvider = handleProvider;
            // With one type, FromTypes returns a one-element array. The serializer is built once
            // and reused for every read and write of the file.
            _customPgmSerializer = XmlSerializer.FromTypes(new[] { typeof(List<ProgramOutputSettings>) })[0];
            // Defaults come first. If no saved file exists, RemoveMissingProgramEntries then
            // filters the built-in list and saves it; if a file exists, its contents replace the
            // defaults.
            CreateDefaultPrograms();
            RemoveMissingProgramEntries();
        }

        #endregion

        #region Public Functions

        /// <summary>
        /// Reloads from disk, keeps only the entries whose executable the controller reports as
        /// existing, and writes the filtered list back. A null executable is checked as an empty
        /// string. If the load times out or finds no file, the current in-memory list is filtered
        /// instead. If the file cannot be read, the list is empty and an empty list is saved.
        /// </summary>
        public void RemoveMissingProgramEntries()
        {
            LoadCustomPrograms();
            ObservableCollection<ProgramOutputSettings> items = new ObservableCollection<ProgramOutputSettings>();
            foreach (var program in ProgramOutputs)
            {
                if (_controller.ProgramExists(program.Executable ?? string.Empty))
                {
                    items.Add(program);
                }
            }

            // A new collection replaces the old one, so code still holding the old instance sees
            // no change.
            ProgramOutputs = items;
            SaveCustomPrograms();
        }

        #endregion

        #region Private Functions

        private void CreateDefaultPrograms()
        {
            // Built-in entries. Windows Media Player is the only one marked for video and animated
            // GIF, and it passes the capture file after an /Open switch.
            ProgramOutputs = new ObservableCollection<ProgramOutputSettings>
            {
                new ProgramOutputSettings {DisplayName = Resources.ProgramOutputPaint, Executable = "mspaint.exe", IsImageOutput = true},
                new ProgramOutputSettings {DisplayName = Resources.ProgramOutputPhotoshop, Executable = "photoshop.exe", IsImageOutput = true },
                new ProgramOutputSettings {DisplayName = Resources.ProgramOutputImageReady, Executable = "ImageReady.exe", IsImageOutput = true  },
                new ProgramOutputSettings {DisplayName = Resources.ProgramOutputPaintShopPro, Executable = "Paint Shop Pro.exe", IsImageOutput = true},
                new ProgramOutputSettings {DisplayName = Resources.ProgramOutputJascPaintShopPro, Executable = "psp.exe" , IsImageOutput = true},
                new ProgramOutputSettings {DisplayName = Resources.ProgramOutputWinMediaPlayer, Executable = "wmplayer.exe", Parameters = "/Open \"<CaptureFilename>\"" , IsImageOutput = false, IsVideoOutput = true, IsAnimatedGIFOutput = true},
            };
        }

        /// <summary>
        /// Reloads from disk and hands the live ProgramOutputs to the dialog, so edits go straight
        /// into it. On OK it saves and tells bindings to refresh; on any other result it reloads
        /// from disk to throw the edits away.
        /// </summary>
        public void ShowManagePrograms()
        {
            LoadCustomPrograms();
            ManageProgramsVm viewModel = new ManageProgramsVm(ProgramOutputs);
            ManageProgramsWindow window = new ManageProgramsWindow();
            window.DataContext = viewModel;

            bool? result = window.ShowDialog(_handleProvider.Handle);
            // Only a true result counts as accepted; false or null takes the reload path.
            if (result.HasValue && result.Value)
            {
                SaveCustomPrograms();
                // The collection was edited in place and its setter never ran, so this
                // notification is what makes bindings refresh.
                OnPropertyChanged(nameof(ProgramOutputs));
            }
            else
            {
                // restore the LOADED data to it's neutral state
                LoadCustomPrograms();
            }
        }

        /// <summary>
        /// Waits up to five seconds for the mutex. On a timeout, or when the file is missing,
        /// ProgramOutputs keeps its current value. A file that fails to parse gives an empty list.
        /// </summary>
        private void LoadCustomPrograms()
        {
            RunThroughSaveLoadMutex(() =>
            {
                string fullName = Path.Combine(_snagitPaths.UserSettingsDirectory, ProgramFileName);

                if (!File.Exists(fullName))
                {
                    return;
                }

                try
                {
                    using (StreamReader sr = new StreamReader(fullName))
                    {
                        // A null result makes the collection constructor throw, which is caught
                        // below and gives an empty list.
                        var customPrograms = _customPgmSerializer?.Deserialize(sr) as List<ProgramOutputSettings>;
                        ProgramOutputs = new ObservableCollection<ProgramOutputSettings>(customPrograms);
                    }
                }
                catch (Exception)
                {
                    ProgramOutputs = new ObservableCollection<ProgramOutputSettings>();
                }
            }, TimeSpan.FromSeconds(5));
        }

        /// <summary>
        /// default(TimeSpan) is zero, so WaitOne only tests the mutex, and the save is skipped if
        /// another holder has it. Write errors are swallowed, so a failed save leaves no sign apart
        /// from the unchanged file.
        /// </summary>
        private void SaveCustomPrograms()
        {
            RunThroughSaveLoadMutex(() =>
            {
                string fullName = Path.Combine(_snagitPaths.UserSettingsDirectory, ProgramFileName);

                try
                {
                    using (new FileUnhiderRehider(fullName))
                    {
                        // Passing false as the append flag truncates any old contents before
                        // writing.
                        using (StreamWriter sw = new StreamWriter(fullName, false))
                        {
                            // The items are copied into a List, the type the serializer was built
                            // for.
                            _customPgmSerializer?.Serialize(sw, new List<ProgramOutputSettings>(ProgramOutputs));
                        }
                    }
                }
                catch (Exception)
                {
                }
            }, default(TimeSpan));
        }

        /// <summary>
        /// The filtered results are new collections, so adding to them does not change
        /// ProgramOutputs; an unlisted share type gets the live collection itself. For example, the
        /// Windows Media Player default appears for video and animated image, but not for image.
        /// </summary>
        public ObservableCollection<ProgramOutputSettings> GetProgramsForShareType(DocumentShareType shareType)
        {
            switch (shareType)
            {
                case DocumentShareType.ImageShareType:
                    return new ObservableCollection<ProgramOutputSettings>(ProgramOutputs.Where(pg => pg.IsImageOutput));
                case DocumentShareType.VideoShareType:
                    return new ObservableCollection<ProgramOutputSettings>(ProgramOutputs.Where(pg => pg.IsVideoOutput));
                case DocumentShareType.AnimatedImageShareType:
                    return new ObservableCollection<ProgramOutputSettings>(ProgramOutputs.Where(pg => pg.IsAnimatedGIFOutput));
                default:
                    return ProgramOutputs;
            }
        }

        /// <summary>
        /// Returns the chosen settings, or null when the dialog is not accepted.
        /// </summary>
        public ProgramOutputSettings ShowSelectProgramOutputDialog(DocumentShareType docType, IntPtr parentHandle, System.Windows.Window owner = null)
        {
            LoadCustomPrograms();

            SelectProgramOutputWindow win = new SelectProgramOutputWindow();
            SelectProgramOutputVm vm = new SelectProgramOutputVm(win, this);
            win.DataContext = vm;
            vm.ShareType = docType;
            vm.Programs = GetProgramsForShareType(docType);
            // Selects the first entry, or nothing when no program fits the share type.
            vm.SelectedSettings = vm.Programs.FirstOrDefault();

            bool? result = null;
            // owner takes precedence over parentHandle. If neither is given, the window is never
            // shown, result stays null and the method returns null.
            if (owner != null)
            {
                result = win.ShowDialog(owner);
            }
            else if (parentHandle != IntPtr.Zero)
            {
                result = win.ShowDialog(parentHandle);
            }
            if (!result.HasValue || !result.Value)
            {
                return null;
            }
            return vm.SelectedSettings;
        }

        /// <summary>
        /// Runs action only while holding the named mutex. When the wait times out, the action is
        /// skipped without an error.
        /// </summary>
        private void RunThroughSaveLoadMutex(Action action, TimeSpan mutexTimeout)
        {
            using (Mutex accessSnagitProgramOutputXml = new Mutex(false, "SnagitProgramOutputAccessMutex"))
            {
                bool mutexAcquired = false;
                try
                {
                    try
                    {
                        mutexAcquired = accessSnagitProgramOutputXml.WaitOne(mutexTimeout);
                        if (!mutexAcquired)
                        {
                            return;
                        }
                    }
                    catch (AbandonedMutexException)
                    {
                        // An abandoned mutex still passes ownership to this thread, so the action
                        // runs and the mutex is released afterwards.
                        mutexAcquired = true;
                    }
                    action.Invoke();
                }
                finally
                {
                    // The mutex is released only if it is held, because releasing a mutex this
                    // thread does not own throws.
                    if (mutexAcquired)
                    {
                        accessSnagitProgramOutputXml.ReleaseMutex();
                    }
                }
            }
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// The setter is private, so only this class replaces the collection; outside code edits
        /// the items in place.
        /// </summary>
        public ObservableCollection<ProgramOutputSettings> ProgramOutputs
        {
            get { return _programOutputs; }
            private set { SetProperty(ref _programOutputs, value, nameof(ProgramOutputs)); }
        }

        #endregion
    }
}
