/*
 * Fakes for the controllers the host supplies. Each returns a fixed or settable answer and records
 * calls in public fields that tests read afterwards. Defaults are a valid signature, no manifest
 * URL, no known programs, no enabled switches, no beta, and automatic updates allowed.
 */
using System.Collections.Generic;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Outputs;
using SnagitCommonDotNet.ProgramOutput;
using SnagitCommonDotNet.Utilities;

namespace Snagit.Tests
{
    /// <summary>The host's side of 007's interop, as small fakes that record what they are asked.</summary>
    internal sealed class FakeOutputController : IOutputController
    {
        public bool SignatureValid = true;
        public string ManifestUrl;
        public readonly List<string> Installed = new List<string>();
        public readonly List<string> Tracked = new List<string>();
        public int RestartRequests;

        public bool PrepareScreencast() => true;
        public bool PrepareRelay() => true;
        public void NotifyOutputInstalled(string outputId) => Installed.Add(outputId);
        public void TryToRestartSnagit() => RestartRequests++;
        public string GetOutputManifestUrl() => ManifestUrl;
        public void TrackOutput(string outputId) => Tracked.Add(outputId);
        public bool VerifySignature(string dllPath) => SignatureValid;
    }

    internal sealed class FakeFeatureSwitchController : IFeatureSwitchController
    {
        public readonly Dictionary<string, bool> Switches = new Dictionary<string, bool>();
        /// <summary>
        /// A switch that was never set counts as disabled.
        /// </summary>
        public bool IsFeatureEnabled(string featureName) => Switches.TryGetValue(featureName, out var on) && on;
        public void SetFeatureSwitchEnabled(string featureName, bool enabled) => Switches[featureName] = enabled;
    }

    internal sealed class FakeProgramOutputController : IProgramOutputManagerController
    {
        public readonly HashSet<string> Existing = new HashSet<string>();
        public bool ProgramExists(string executable) => Existing.Contains(executable);
    }

    internal sealed class FakeErrorDialog : IErrorDialog
    {
        public MessageBoxResult Answer = MessageBoxResult.Yes;
        public readonly List<string> Shown = new List<string>();
        /// <summary>
        /// The generic overload answers OK whatever Answer holds; only the context-sensitive one
        /// returns Answer, and it records the error and its data joined by a colon.
        /// </summary>
        public MessageBoxResult Show(GenericError errorType) { Shown.Add(errorType.ToString()); return MessageBoxResult.OK; }
        public MessageBoxResult Show(ContextSensitiveError errorType, string data) { Shown.Add(errorType + ":" + data); return Answer; }
    }
}

namespace Snagit.Tests
{
    internal sealed class FakeAppUtilsController : IAppUtilsController
    {
        public bool Beta;
        public bool AutoUpdate = true;
        public bool IsBetaActive() => Beta;
        /// <summary>
        /// The registration dialog and user registration are both refused.
        /// </summary>
        public bool AllowRegistrationDialog() => false;
        public bool AllowAutoUpdateSupport() => AutoUpdate;
        public bool AllowUserToRegister() => false;
    }
}
