/*
 * Contracts for library conversion. A state enum and a converter expose a banner view model and
 * start snag archive conversion. A helper receives progress, stop and command-line start
 * callbacks. An interop interface starts, restores or cancels conversion, and a separate interface
 * converts icons, optionally for a restore data store path.
 */
namespace EditorDotNet.TopPanel.LibraryConversion
{
    public enum LibraryConversionState
    {
        Uninitialized,
        ReadyToConvert,
        Collapsed,
        Complete,
        Hidden,
        ConversionDisabled
    }

    public interface ILibraryConverter
    {
        LibraryConversionBannerViewModel BannerViewModel { get; }
        
        bool OnConvertSnagArchive();

        void UpdateDataStorePathForRestore(string newDataStorePath = "");

        bool IsConversionDisabled();
    }

    [CodeGeneration.GenerateInterop(CodeGeneration.GenerateWrappers.Helper)]
    public interface ILibraryConvertHelper
    {
        void OnProgressChanged(LibraryConvertProgressEventArgs args);

        void OnConversionStopped(bool cancelled);

        void OnStartConversionCmdLine(bool runHidden);

        /// <summary>
        /// Takes the archive location together with the runHidden flag, just as
        /// OnStartConversionCmdLine takes runHidden alone.
        /// </summary>
        void OnStartSnagArchiveRestoreCmdLine(string snagArchiveLocation, bool runHidden);
    }

    /// <summary>
    /// Marked with the Instance wrapper option, while ILibraryConvertHelper above uses Helper.
    /// </summary>
    [CodeGeneration.GenerateInterop(CodeGeneration.GenerateWrappers.Instance)]
    public interface ILibraryConverterInterop
    {
        bool StartConversion();

        bool StartRestoreConversion();

        void CancelConversion();

        bool IsConversionDisabled();
    }

    public interface ILibraryIconConverter
    {
        void ConvertIcons(string restoreDataStorePath = "");
    }
}
