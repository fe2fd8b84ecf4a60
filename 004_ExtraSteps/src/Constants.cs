// ReSharper disable InconsistentNaming
namespace SnagitBA
{
    public static class Constants
    {
        /// <summary>
        /// This is a relative path with no drive or root, two folder levels deep.
        /// </summary>
        public const string DEFAULT_INSTALL_DIRECTORY = @"ObsaDex\Snagit 2020";

        // Visible Attributes of the InstallUI controls
        public const string MainPage_InstallVisible = "MainPage_InstallVisible";
        /// <summary>
        /// Each value in this group is the same text as its constant name.
        /// </summary>
        public const string MainPage_ModifyRepairUninstallVisible = "MainPage_ModifyRepairUninstallVisible";
        public const string MainPage_ProgressVisible = "MainPage_ProgressVisible";
        public const string MainPage_SnagitIsRunningVisible = "MainPage_SnagitIsRunningVisible";
        public const string MainPage_ErrorVisible = "MainPage_ErrorVisible";
        public const string MainPage_FinishedVisible = "MainPage_FinishedVisible";

        /// <summary>
        /// These are the visibility keys for the two panels of the install page.
        /// </summary>
        public const string Install_InstallPanelVisible = "Install_InstallPanelVisible";
        public const string Install_OptionsPanelVisible = "Install_OptionsPanelVisible";

        /// <summary>
        /// These are the visibility keys for the sub-pages of the modify, repair and uninstall
        /// screen.
        /// </summary>
        public const string ModifyRepairUninstall_MainPageVisible = "ModifyRepairUninstall_MainPageVisible";
        public const string ModifyRepairUninstall_RemovePageVisible = "ModifyRepairUninstall_RemovePageVisible";
        public const string ModifyRepairUninstall_ModifyPageVisible = "ModifyRepairUninstall_ModifyPageVisible";

        // ReSharper disable once InconsistentNaming
        public const string INSTALLDIR = "INSTALLDIR";

        // Standard Snagit Properties
        public const string TSC_START_NOW = "TSC_START_NOW";
        /// <summary>
        /// Like the rest of this group, the value repeats the constant name exactly.
        /// </summary>
        public const string TSC_DESKTOP_LINK = "TSC_DESKTOP_LINK";
        public const string TSC_START_AUTO = "TSC_START_AUTO";
        public const string TSC_DATA_STORE = "TSC_DATA_STORE";
        public const string TSC_TUDI_OPTIN = "TSC_TUDI_OPTIN";
        /// <summary>
        /// This is the property name whose values are the InternalState_* words below.
        /// </summary>
        public const string TSC_BOOTSTRAPPER_INTERNAL_STATE = "TSC_BOOTSTRAPPER_INTERNAL_STATE";

        /// <summary>
        /// These are capitalized words, unlike the lowercase ExtraSteps state values further down.
        /// Default string equality in C# is case-sensitive, so "Install" and "install" never
        /// compare equal.
        /// </summary>
        public const string InternalState_Install = "Install";
        public const string InternalState_Uninstall = "Uninstall";
        public const string InternalState_Modify = "Modify";
        public const string InternalState_Repair = "Repair";
        public const string InternalState_Cancel = "Cancel";

        /// <summary>
        /// There are fifteen feature property names, one per accessory or integration. Their order
        /// matches the fifteen feature names that follow Images.
        /// </summary>
        public const string TSC_FEATURE_PRINTER = "TSC_FEATURE_PRINTER";
        public const string TSC_FEATURE_EXPLORERMENU = "TSC_FEATURE_EXPLORERMENU";
        public const string TSC_FEATURE_WORDACCESSORY = "TSC_FEATURE_WORDACCESSORY";
        public const string TSC_FEATURE_EXCELACCESSORY = "TSC_FEATURE_EXCELACCESSORY";
        public const string TSC_FEATURE_POWERPOINTACCESSORY = "TSC_FEATURE_POWERPOINTACCESSORY";
        public const string TSC_FEATURE_SCREENCASTACCESSORY = "TSC_FEATURE_SCREENCASTACCESSORY";
        public const string TSC_FEATURE_CAMTASIASTUDIOACCESSORY = "TSC_FEATURE_CAMTASIASTUDIOACCESSORY";
        public const string TSC_FEATURE_YOUTUBEACCESSORY = "TSC_FEATURE_YOUTUBEACCESSORY";
        public const string TSC_FEATURE_GOOGLEDRIVEACCESSORY = "TSC_FEATURE_GOOGLEDRIVEACCESSORY";
        public const string TSC_FEATURE_DROPBOXACCESSORY = "TSC_FEATURE_DROPBOXACCESSORY";
        public const string TSC_FEATURE_ONEDRIVEFORBUSINESSACCESSORY = "TSC_FEATURE_ONEDRIVEFORBUSINESSACCESSORY";
        public const string TSC_FEATURE_ONENOTEACCESSORY = "TSC_FEATURE_ONENOTEACCESSORY";
        public const string TSC_FEATURE_RELAYACCESSORY = "TSC_FEATURE_RELAYACCESSORY";
        public const string TSC_FEATURE_SLACKACCESSORY = "TSC_FEATURE_SLACKACCESSORY";
        public const string TSC_FEATURE_BOXACCESSORY = "TSC_FEATURE_BOXACCESSORY";

        /// <summary>
        /// The group starting here holds feature names, which differ from the TSC_FEATURE_ property
        /// names above.
        /// </summary>
        public const string Images = "Images";
        public const string SnagIt_Printer_Files = "SnagIt_Printer_Files";
        public const string SnagIt_Printer = "SnagIt_Printer";
        public const string Explorer_Menu_Extension = "Explorer_Menu_Extension";
        public const string Accessory_Word = "Accessory_Word";
        public const string Accessory_Excel = "Accessory_Excel";
        public const string Accessory_PowerPoint = "Accessory_PowerPoint";
        /// <summary>
        /// This value, like those of CamtasiaStudio and YouTube, differs in spelling or case from
        /// its constant name. Any match on these names must use the value text exactly.
        /// </summary>
        public const string Accessory_Screencast = "Accessory_Screeencast";
        public const string Accessory_CamtasiaStudio = "Accessory_CS";
        public const string Accessory_YouTube = "Accessory_Youtube";
        public const string Accessory_GoogleDrive = "Accessory_GoogleDrive";
        public const string Accessory_Dropbox = "Accessory_Dropbox";
        public const string Accessory_OneDriveForBusiness = "Accessory_OneDriveForBusiness";
        public const string Accessory_OneNote = "Accessory_OneNote";
        public const string Accessory_Relay = "Accessory_Relay";
        public const string Accessory_Slack = "Accessory_Slack";
        public const string Accessory_Box = "Accessory_Box";

        /// <summary>
        /// This is the standard Windows Installer property that PreviousSnagitDetection sets on the
        /// msiexec command line.
        /// </summary>
        public const string UPGRADINGPRODUCTCODE = "UPGRADINGPRODUCTCODE";
        public const string UPGRADE_1 = "UPGRADE_1";

        /// <summary>
        /// Program.Main reads this key from a "ExtraStepsState=value" command-line argument.
        /// </summary>
        public const string ExtraStepsState = "ExtraStepsState";
        /// <summary>
        /// Program.Main acts only on this value. The uninstall and repair values lead straight to
        /// exit code 0 there.
        /// </summary>
        public const string ExtraStepsInstallState = "install";
        public const string ExtraStepsUninstallState = "uninstall";
        public const string ExtraStepsRepairState = "repair";

        /// <summary>
        /// There are two package ids, one for x86 and one for x64.
        /// </summary>
        public static readonly string[] SnagitInstallerPackageId = { "SnagitInstallerX86", "SnagitInstallerX64" };
        public static string DotNetPackageId = "NetFx46Redist";
        public const string FORCE_DOTNET_ALREADY_INSTALLED = "FORCE_DOTNET_ALREADY_INSTALLED";

        public const string ProgramFiles6432Folder = "ProgramFiles6432Folder";

        /// <summary>
        /// The same GUID appears as literal text in the msiexec arguments built by
        /// PreviousSnagitDetection.
        /// </summary>
        public const string ProductCode = "{2EF34EAC-A34B-4D4F-9612-519C9BED62A5}";
    }
}
