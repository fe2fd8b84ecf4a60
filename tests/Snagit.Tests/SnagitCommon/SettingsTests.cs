/*
 * Exercises settings services: typed registry items and a registry wrapper under HKCU, and the
 * asset-store URI chosen by the server setting. It also covers known folders, the plug-in context,
 * feature switches through a host controller, default language and UI culture, error logging and
 * XML serialization. Tests that change registry values, thread culture or resource culture restore
 * them in Dispose or finally blocks, so other tests in the shared collection start from defaults.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using SnagitBA.Localization;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Localization;
using SnagitCommonDotNet.Logging;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using SnagitCommonDotNet.Web;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>Registry settings, known folders, feature switches, language choice, asset-store URI, logging.</summary>
    [Collection("Container")]
    public sealed class SettingsTests : IDisposable
    {
        /// <summary>
        /// ClearValues deletes the values these tests write from this HKCU key.
        /// </summary>
        private const string SnagitKey = @"Software\ObsaDex\SnagIt\20";
        private readonly TempEnvironment _env = new TempEnvironment();

        public void Dispose()
        {
            ClearValues();
            _env.Dispose();
        }

        private static void ClearValues()
        {
            // Through the same view as the code: Mono caches each view's key separately.
            var view = Environment.Is64BitProcess ? RegistryView.Registry64 : RegistryView.Registry32;
            // OpenSubKey returns null when the key does not exist yet, hence the null-conditional
            // calls.
            using (var key = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, view).OpenSubKey(SnagitKey, true))
            {
                // Passing false makes DeleteValue ignore a missing value instead of throwing.
                key?.DeleteValue("QuickStylesHeight", false);
                key?.DeleteValue("RevulyticsURL", false);
                key?.DeleteValue("DataStoreNoMove", false);
            }
        }

        [Fact]
        public void RegistryItemsReadDefaultsAndWritesCreateTheKey()
        {
            ClearValues(); // no values left by other tests
            var config = new RegistryConfigImpl();

            // Before any write, the items read their defaults: 253, 0, false and an empty string.
            Assert.Equal(253, config.GetValue(IntItem.QuickStylesHeight));
            Assert.Equal(0, config.GetValue(IntItem.CaptureCount));
            Assert.False(config.GetValue(BoolItem.DataStoreNoMoveHKCU));
            Assert.Equal(string.Empty, config.GetValue(StringItem.RevulyticsURL));

            config.SetValue(IntItem.QuickStylesHeight, 300);
            config.SetValue(IntItem.CaptureCount, 7); // read-only: ignored
            config.SetValue(BoolItem.DataStoreNoMoveHKCU, true);
            config.SetValue(StringItem.RevulyticsURL, "http://127.0.0.1/r");

            // Writing the values created the versioned key under HKCU.
            Assert.True(config.KeyExists(RegistryKeyPath.SnagitVersion, RegistryKeyRoot.HKCU));
            Assert.Equal(300, config.GetValue(IntItem.QuickStylesHeight));
            // CaptureCount still reads 0 after the ignored write.
            Assert.Equal(0, config.GetValue(IntItem.CaptureCount));
            Assert.True(config.GetValue(BoolItem.DataStoreNoMoveHKCU));
            Assert.Equal("http://127.0.0.1/r", config.GetValue(StringItem.RevulyticsURL));

            // A write to a key that does not exist yet creates it.
            var path = @"Software\SnagitTests\" + Guid.NewGuid().ToString("N");
            var wrapper = new RegistryKeyWrapper();
            Assert.False(wrapper.KeyExists(RegistryHive.CurrentUser, RegistryView.Default, path));
            wrapper.SetValue(RegistryHive.CurrentUser, RegistryView.Default, path, "Value", 5, RegistryValueKind.DWord);
            Assert.True(wrapper.KeyExists(RegistryHive.CurrentUser, RegistryView.Default, path));
            Assert.Equal(5, wrapper.GetValue(RegistryHive.CurrentUser, RegistryView.Default, path, "Value", 0));
            Registry.CurrentUser.DeleteSubKeyTree(@"Software\SnagitTests", false);
        }

        [Fact]
        public void AssetStoreUriFollowsTheServerSetting()
        {
            var container = DependencyInjectionTests.StartContainer();
            var config = container.Resolve<IRegistryConfig>();

            // Live is set explicitly first, so the check does not depend on a value left by an
            // earlier run.
            config.SetValue(IntItem.TscServer, (int)TechSmithServer.Live);
            Assert.Equal(new Uri("https://assets.example/"), AssetStoreUri.GetUri());
            try
            {
                config.SetValue(IntItem.TscServer, (int)TechSmithServer.Dev);
                Assert.Equal(new Uri("https://assets-dev.example/"), AssetStoreUri.GetUri());
            }
            finally
            {
                // Restores Live even if the Dev assertion fails, because the value is stored
                // through the registry config.
                config.SetValue(IntItem.TscServer, (int)TechSmithServer.Live);
            }
        }

        [Fact]
        public void KnownFoldersAndPluginSettingsFolders()
        {
            var container = DependencyInjectionTests.StartContainer();
            container.RegisterInstance<IEnvironment>(_env);
            var paths = container.Resolve<ISnagitPaths>();
            var local = _env.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            Assert.Equal(Path.Combine(local, "ExampleVendor", "Snagit"), paths.UserSettingsDirectory);
            // Output folders are versioned: the current one ends in 20 and the previous one in 19.
            Assert.Equal(Path.Combine(local, "ExampleVendor", "Snagit", "Outputs", "20"), paths.OutputInstallDirectory);
            Assert.Equal(Path.Combine(local, "ExampleVendor", "Snagit", "Outputs", "19"), paths.PreviousOutputInstallDirectory);
            // Default outputs sit under common app data, not under the user's local folder.
            Assert.Equal(Path.Combine(_env.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "ExampleVendor", "Snagit 20", "DefaultOutputs"), paths.DefaultOutputsDirectory);

            var context = container.Resolve<TechSmith.ExtensibilityFramework.Plugins.IPluginContext>();
            // The handle is set after the context was resolved, and the context still reads 42, so
            // both share one provider instance.
            container.Resolve<ParentHandleProvider>().Handle = new IntPtr(42);
            Assert.Equal(new IntPtr(42), context.GetParentWindowHwnd());
            var dir = context.GetPreferencesDirectory("{plugin}", "{module}");
            Assert.Equal(Path.Combine(paths.AppDataRoamingSnagitDirectory, "Preferences", "Output", "{plugin}", "{module}"), dir);
            // Asking for the preferences directory also creates it.
            Assert.True(Directory.Exists(dir));
        }

        [Fact]
        public void FeatureSwitchesGoThroughTheHostController()
        {
            var container = DependencyInjectionTests.StartContainer();
            var host = new FakeFeatureSwitchController();
            container.RegisterInstance<IFeatureSwitchController>(host);
            var switches = container.Resolve<IFeatureSwitch>();

            // The switch is off until set; setting it writes the host's "DebugMenu" entry, and
            // reading goes through the same controller.
            Assert.False(switches.IsFeatureEnabled(SwitchedFeature.FEATURE_DEBUG_MENU));
            switches.SetFeatureSwitchEnabled(SwitchedFeature.FEATURE_DEBUG_MENU, true);
            Assert.True(host.Switches["DebugMenu"]);
            Assert.True(switches.IsFeatureEnabled(SwitchedFeature.FEATURE_DEBUG_MENU));
            Assert.False(switches.IsFeatureEnabled(SwitchedFeature.FEATURE_D2D10));
        }

        /// <summary>
        /// Fixes the machine culture the language provider sees, while the app UI culture is the
        /// thread's current one.
        /// </summary>
        private sealed class MachineCulture : ICultureRetriever
        {
            private readonly string _name;
            public MachineCulture(string name) => _name = name;
            public CultureInfo GetLocalMachineCultureInfo() => CultureInfo.GetCultureInfo(_name);
            public CultureInfo GetCurrentAppUICulture() => CultureInfo.CurrentUICulture;
        }

        [Fact]
        public void LanguageChoiceAndUICulture()
        {
            var provider = new DefaultLanguageProvider(new SupportedLanguageProvider());
            // Traced results: code DEU on a French machine gives de-DE, JPN on a French-Canadian
            // machine gives fr-FR, and no code on a Japanese machine gives en-US.
            Assert.Equal("de-DE", provider.GetDefaultSupportedLocalCulture("DEU", new MachineCulture("fr-FR")).Name);
            Assert.Equal("fr-FR", provider.GetDefaultSupportedLocalCulture("JPN", new MachineCulture("fr-CA")).Name);
            Assert.Equal("en-US", provider.GetDefaultSupportedLocalCulture(null, new MachineCulture("ja-JP")).Name);

            // The thread UI culture and the resource culture are shared state, so they are saved
            // here and restored in finally.
            var saved = Thread.CurrentThread.CurrentUICulture;
            try
            {
                var utils = new DotNetAppUtils();
                utils.SetUICulture("de-DE");
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Equal("de-DE", SnagitCommonDotNetRes.Resources.Culture.Name);
                // An unknown code leaves the culture at de-DE instead of throwing.
                utils.SetUICulture("not-a-language-code-at-all");
                Assert.Equal("de-DE", Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Equal("OK", SnagitCommonDotNetRes.Resources.Ok); // no German strings: English is the fallback
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = saved;
                // Also clears the default for new threads and the resource culture, so later tests
                // start from the system culture.
                CultureInfo.DefaultThreadCurrentUICulture = null;
                SnagitCommonDotNetRes.Resources.Culture = null;
            }
        }

        [Fact]
        public void LoggerWritesAndShowsTheErrorMessage()
        {
            var errors = new FakeErrorDialog();
            var logger = new CommonMessageLogger(errors);
            // The dialog shows only the error key, while the message, file, member and line go to
            // the log line.
            logger.LogAndMessageError(GenericError.PluginUpdateError, "update failed", "/src/OutputUpdater.cs", "UpdateOutputAsync", 81);
            // A context-sensitive warning shows its key with the context appended after a colon.
            logger.LogAndMessageWarning(ContextSensitiveError.UnableToDownloadAsset, "stamp.png");
            Assert.Equal(new[] { "PluginUpdateError", "UnableToDownloadAsset:stamp.png" }, errors.Shown);
            // The formatted line keeps only the file name from the path, then the line number and
            // the member.
            Assert.EndsWith("Error OutputUpdater.cs:81 UpdateOutputAsync: update failed",
                CommonMessageLogger.Format("Error", "update failed", "/src/OutputUpdater.cs", "UpdateOutputAsync", 81));
        }

        [Fact]
        public void XmlSerializerRoundTrip()
        {
            var serializer = new XmlSerializerWrapper<string[]>();
            var file = Path.Combine(_env.Root, "list.xml");
            // Writes the array to a file and reads it back as the same two strings in the same
            // order.
            serializer.Serialize(file, false, new[] { "a", "b" });
            Assert.Equal(new[] { "a", "b" }, serializer.Deserialize(file));
        }
    }
}
