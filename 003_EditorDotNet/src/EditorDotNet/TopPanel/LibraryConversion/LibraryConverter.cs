/*
 * Runs the conversion of the old library to the current one. The banner's start command or a
 * command-line start calls OnConvertSnagArchive, which asks the host either to convert or to
 * restore from an archive path, and opens a progress window unless the run is hidden. The host
 * then reports through OnProgressChanged and OnConversionStopped, which update the Progress view
 * model and the banner state and close the window. The restore path and the hidden flag set by the
 * command-line methods stay in effect for later starts.
 */
using EditorDotNet.Utils;
using SnagitCommonDotNet.Utilities;
using WPFCommonViewModel.Command;

namespace EditorDotNet.TopPanel.LibraryConversion
{
    /// <summary>
    /// Converting the old library (data store) to the current one: the top panel's banner offers it, the host
    /// converts (ILibraryConverterInterop) and reports progress through ILibraryConvertHelper.
    /// </summary>
    internal sealed class LibraryConverter : ILibraryConverter, ILibraryConvertHelper
    {
        private readonly ILibraryConverterInterop _hostConverter;
        private readonly IRedirect _redirect;
        private readonly ILibraryIconConverter _iconConverter;
        private readonly CreateProgressDialog _createProgressDialog;
        private IConversionProgressWindow _progressWindow;
        /// <summary>
        /// When empty, a plain conversion runs; a non-empty path makes OnConvertSnagArchive start a
        /// restore and is passed to the icon converter once conversion finishes.
        /// </summary>
        private string _restoreDataStorePath = string.Empty;
        private bool _runHidden;

        public LibraryConverter(ILibraryConverterInterop hostConverter, IRedirect redirect, ILibraryIconConverter iconConverter)
            : this(hostConverter, redirect, iconConverter, () => new ConversionProgressWindow())
        {
        }

        /// <summary>
        /// Takes the progress-window factory as a parameter; the public constructor passes one that
        /// creates a ConversionProgressWindow.
        /// </summary>
        internal LibraryConverter(ILibraryConverterInterop hostConverter, IRedirect redirect, ILibraryIconConverter iconConverter, CreateProgressDialog createProgressDialog)
        {
            _hostConverter = hostConverter;
            _redirect = redirect;
            _iconConverter = iconConverter;
            _createProgressDialog = createProgressDialog;
            BannerViewModel = new LibraryConversionBannerViewModel
            {
                StartCommand = new RelayCommand(() => OnConvertSnagArchive()),
                NeverCommand = new RelayCommand(() => BannerViewModel.State = LibraryConversionState.Hidden),
                HelpCommand = new RelayCommand(() => _redirect.LaunchHelpRedirect(Redirects.SnagitHelp))
            };
            // A null host converter counts as disabled, so in that case the banner starts in
            // ConversionDisabled.
            BannerViewModel.State = IsConversionDisabled() ? LibraryConversionState.ConversionDisabled : LibraryConversionState.ReadyToConvert;
        }

        public LibraryConversionBannerViewModel BannerViewModel { get; }

        /// <summary>The conversion's progress, as its window shows it.</summary>
        public ConversionProgressViewModel Progress { get; } = new ConversionProgressViewModel();

        public bool OnConvertSnagArchive()
        {
            if (IsConversionDisabled())
            {
                return false;
            }

            // Which host call runs depends only on whether a restore path was set through
            // UpdateDataStorePathForRestore; if the host does not start, nothing opens and false
            // is returned.
            var started = string.IsNullOrEmpty(_restoreDataStorePath) ? _hostConverter.StartConversion() : _hostConverter.StartRestoreConversion();
            if (started)
            {
                BannerViewModel.State = LibraryConversionState.Collapsed;
                if (!_runHidden)
                {
                    _progressWindow = _createProgressDialog();
                    _progressWindow.DataContext = Progress;
                    // Clearing the field when the window closes means OnConversionStopped does not
                    // call Close on a window the user already closed.
                    _progressWindow.Closed += (s, e) => _progressWindow = null;
                    _progressWindow.GetWindow()?.Show();
                }
            }

            return started;
        }

        /// <summary>
        /// Null is stored as empty, so passing null or calling with no argument switches back to a
        /// plain conversion.
        /// </summary>
        public void UpdateDataStorePathForRestore(string newDataStorePath = "") => _restoreDataStorePath = newDataStorePath ?? string.Empty;

        public bool IsConversionDisabled() => _hostConverter?.IsConversionDisabled() ?? true;

        public void OnProgressChanged(LibraryConvertProgressEventArgs args)
        {
            Progress.TotalItems = args.Total;
            Progress.CompletedItems = args.Completed;
        }

        /// <summary>The host stopped converting: when it finished, the app and web-site icons are converted too.</summary>
        public void OnConversionStopped(bool cancelled)
        {
            // A cancelled run puts the banner back to ReadyToConvert so the user can start again;
            // a finished run shows Complete.
            BannerViewModel.State = cancelled ? LibraryConversionState.ReadyToConvert : LibraryConversionState.Complete;
            if (!cancelled)
            {
                _iconConverter?.ConvertIcons(_restoreDataStorePath);
            }

            _progressWindow?.Close();
            _progressWindow = null;
        }

        public void OnStartConversionCmdLine(bool runHidden)
        {
            // The hidden flag stays set for later starts, including ones from the banner, so no
            // progress window opens for those either.
            _runHidden = runHidden;
            if (runHidden)
            {
                BannerViewModel.State = LibraryConversionState.Hidden;
            }

            OnConvertSnagArchive();
        }

        public void OnStartSnagArchiveRestoreCmdLine(string snagArchiveLocation, bool runHidden)
        {
            // The archive location becomes the restore path, so the shared start below calls
            // StartRestoreConversion.
            UpdateDataStorePathForRestore(snagArchiveLocation);
            OnStartConversionCmdLine(runHidden);
        }
    }
}
