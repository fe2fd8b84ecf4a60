namespace Dropbox.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx (written by hand: a generated designer file does not build with the
    /// WPF markup pass on Linux)
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal static System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new System.Resources.ResourceManager("Dropbox.Properties.Resources", typeof(Resources).Assembly));

        internal static System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static string ButtonTextOk => ResourceManager.GetString("ButtonTextOk", resourceCulture);

        internal static string ButtonTextOverwrite => ResourceManager.GetString("ButtonTextOverwrite", resourceCulture);

        internal static string ButtonTextRename => ResourceManager.GetString("ButtonTextRename", resourceCulture);

        internal static string ButtonTextRetry => ResourceManager.GetString("ButtonTextRetry", resourceCulture);

        internal static string ButtonTextSelectFolder => ResourceManager.GetString("ButtonTextSelectFolder", resourceCulture);

        internal static string ButtonTextUpload => ResourceManager.GetString("ButtonTextUpload", resourceCulture);

        internal static string DefaultEmptyFileName => ResourceManager.GetString("DefaultEmptyFileName", resourceCulture);

        internal static string ErrorCommunicatingNoInternet => ResourceManager.GetString("ErrorCommunicatingNoInternet", resourceCulture);

        internal static string ErrorDropboxCommunicatingBody => ResourceManager.GetString("ErrorDropboxCommunicatingBody", resourceCulture);

        internal static string ErrorDropboxCommunicatingHeader => ResourceManager.GetString("ErrorDropboxCommunicatingHeader", resourceCulture);

        internal static string ErrorDropboxNoSpace => ResourceManager.GetString("ErrorDropboxNoSpace", resourceCulture);

        internal static string ErrorFileExistsBody => ResourceManager.GetString("ErrorFileExistsBody", resourceCulture);

        internal static string ErrorFileExistsFormTitle => ResourceManager.GetString("ErrorFileExistsFormTitle", resourceCulture);

        internal static string ErrorFileExistsHeader => ResourceManager.GetString("ErrorFileExistsHeader", resourceCulture);

        internal static string ErrorFileTooLarge => ResourceManager.GetString("ErrorFileTooLarge", resourceCulture);

        internal static string ErrorFolderNotFoundBody => ResourceManager.GetString("ErrorFolderNotFoundBody", resourceCulture);

        internal static string ErrorFolderNotFoundHeader => ResourceManager.GetString("ErrorFolderNotFoundHeader", resourceCulture);

        internal static string ErrorFormTitle => ResourceManager.GetString("ErrorFormTitle", resourceCulture);

        internal static string ErrorFormTitleCommunicating => ResourceManager.GetString("ErrorFormTitleCommunicating", resourceCulture);

        internal static string ErrorFormTitleFolderNotFound => ResourceManager.GetString("ErrorFormTitleFolderNotFound", resourceCulture);

        internal static string ErrorGeneral => ResourceManager.GetString("ErrorGeneral", resourceCulture);

        internal static string ErrorNoFilePath => ResourceManager.GetString("ErrorNoFilePath", resourceCulture);

        internal static string ErrorUploadSuccessClipboardFail => ResourceManager.GetString("ErrorUploadSuccessClipboardFail", resourceCulture);

        internal static string LoadingFoldersTempString => ResourceManager.GetString("LoadingFoldersTempString", resourceCulture);

        internal static string MenuItemAccount => ResourceManager.GetString("MenuItemAccount", resourceCulture);

        internal static string MenuItemOptions => ResourceManager.GetString("MenuItemOptions", resourceCulture);

        internal static string RootFolderName => ResourceManager.GetString("RootFolderName", resourceCulture);

        internal static string ToasterUploadSuccess => ResourceManager.GetString("ToasterUploadSuccess", resourceCulture);

        internal static string UploadSettingsOptionsFormTitle => ResourceManager.GetString("UploadSettingsOptionsFormTitle", resourceCulture);

        internal static string UploadingWindowTitle => ResourceManager.GetString("UploadingWindowTitle", resourceCulture);
    }
}
