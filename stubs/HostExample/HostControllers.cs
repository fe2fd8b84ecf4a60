// Stand-in for the native host's controllers (the C++ host is not in this repository): the *Controller interfaces
// that the host implements and registers for the .NET side. Each answers plainly and logs what it is asked.
using System;
using SnagitCommonDotNet.About;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.ProgramOutput;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;

namespace HostExample
{
    internal sealed class HostControllers :
        IOutputController, IImportController, IBuiltInOutputHandler, IProgramOutputManagerController,
        IFeatureSwitchController, IAboutDialogController, IAppUtilsController, IRedirect, ITrackerbirdController
    {
        private readonly System.Collections.Generic.Dictionary<string, bool> _switches = new System.Collections.Generic.Dictionary<string, bool>();

        private static void Log(string what) => Console.WriteLine("  host: " + what);

        // IOutputController
        public bool PrepareScreencast() => false;
        public bool PrepareRelay() => false;
        public void NotifyOutputInstalled(string outputId)
        {
            InstalledOutputs.Add(outputId);
            Log("output installed: " + outputId);
        }

        /// <summary>The outputs the .NET side reported installed.</summary>
        public System.Collections.Generic.List<string> InstalledOutputs { get; } = new System.Collections.Generic.List<string>();
        public void TryToRestartSnagit() => Log("restart requested");
        // The output update manifest: SNAGIT_OUTPUT_MANIFEST_URL (a server on this machine), else no server.
        public string GetOutputManifestUrl() => Environment.GetEnvironmentVariable("SNAGIT_OUTPUT_MANIFEST_URL") ?? "http://127.0.0.1:0/outputs.xml";
        public void TrackOutput(string outputId) => Log("output used: " + outputId);
        public bool VerifySignature(string dllPath) => true;

        // IImportController, IBuiltInOutputHandler, IProgramOutputManagerController
        public void ImportComplete(StringListContainer filePaths, StringListContainer fileNames, string importerId) =>
            Log($"import complete from {importerId}: {string.Join(", ", filePaths?.Values ?? new System.Collections.Generic.List<string>())}");
        public void ActivateBuiltInOutput(string id) => Log("built-in output: " + id);
        public bool ProgramExists(string executable) => System.IO.File.Exists(executable);

        // IFeatureSwitchController
        public bool IsFeatureEnabled(string featureName) => _switches.TryGetValue(featureName, out bool on) && on;
        public void SetFeatureSwitchEnabled(string featureName, bool enabled) => _switches[featureName] = enabled;

        // IAboutDialogController
        public void OnSupport(IntPtr parentHandle) => Log("support");
        public void OnCredits(IntPtr parentHandle) => Log("credits");
        public void OnPrivacyPolicy() => Log("privacy policy");
        public void OnDetailedBuildInfo(IntPtr parentHandle) => Log("build info");
        public string GetVersionString() => "0.0.0 (host example)";
        public string GetCopyrightString() => "";
        public bool IsDranetroMode() => false;
        public bool IsBetaMode() => false;
        public string GetOrganizationString() => "";
        public LicenseType GetLicenseType() => LicenseType.LicenseEval; // an unlicensed (evaluation) copy

        // IAppUtilsController, IRedirect
        public bool IsBetaActive() => false;
        public bool AllowRegistrationDialog() => false;
        public bool AllowAutoUpdateSupport() => false;
        public bool AllowUserToRegister() => false;
        public bool LaunchRedirect(string redirect) { Log("redirect " + redirect); return true; }
        public bool LaunchHelpRedirect(string redirect) { Log("help redirect " + redirect); return true; }

        // ITrackerbirdController
        public void TrackEventUnderGroup(TrackerGroup trackerGroup, TrackerEvent trackerEvent) { }
        public void TrackEventUnderGroupNum(TrackerGroup trackerGroup, TrackerEvent trackerEvent, double num) { }
        public void SetCustomProperty(int index, string propertyValue) { }
        public string GetNextManualReachOutMessage() => null;
        public bool SyncWithServer(bool forceSync) => false;
        public void RestartTracking() { }
        public void TrackEventUnderGroupText(TrackerGroup trackerGroup, TrackerEvent trackerEvent, string text) { }
    }
}
