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
        private string _restoreDataStorePath = string.Empty;

        public LibraryConverter(ILibraryConverterInterop hostConverter, IRedirect redirect)
        {
            _hostConverter = hostConverter;
            _redirect = redirect;
            BannerViewModel = new LibraryConversionBannerViewModel
            {
                StartCommand = new RelayCommand(() => OnConvertSnagArchive()),
                NeverCommand = new RelayCommand(() => BannerViewModel.State = LibraryConversionState.Hidden),
                HelpCommand = new RelayCommand(() => _redirect.LaunchHelpRedirect(Redirects.SnagitHelp))
            };
            BannerViewModel.State = IsConversionDisabled() ? LibraryConversionState.ConversionDisabled : LibraryConversionState.Uninitialized;
        }

        public LibraryConversionBannerViewModel BannerViewModel { get; }

        public bool OnConvertSnagArchive()
        {
            if (IsConversionDisabled())
            {
                return false;
            }

            var started = string.IsNullOrEmpty(_restoreDataStorePath) ? _hostConverter.StartConversion() : _hostConverter.StartRestoreConversion();
            if (started)
            {
                BannerViewModel.State = LibraryConversionState.Collapsed;
            }

            return started;
        }

        public void UpdateDataStorePathForRestore(string newDataStorePath = "") => _restoreDataStorePath = newDataStorePath ?? string.Empty;

        public bool IsConversionDisabled() => _hostConverter?.IsConversionDisabled() ?? true;

        public void OnProgressChanged(LibraryConvertProgressEventArgs args)
        {
            BannerViewModel.State = LibraryConversionState.Collapsed;
        }

        public void OnConversionStopped(bool cancelled) =>
            BannerViewModel.State = cancelled ? LibraryConversionState.ReadyToConvert : LibraryConversionState.Complete;

        public void OnStartConversionCmdLine(bool runHidden)
        {
            if (runHidden)
            {
                BannerViewModel.State = LibraryConversionState.Hidden;
            }

            OnConvertSnagArchive();
        }

        public void OnStartSnagArchiveRestoreCmdLine(string snagArchiveLocation, bool runHidden)
        {
            UpdateDataStorePathForRestore(snagArchiveLocation);
            OnStartConversionCmdLine(runHidden);
        }
    }
}
