/*
 * Runs the installer helper assembly's entry point in-process and checks its exit codes for each
 * state. A private static list of previous product codes is swapped by reflection, and an
 * uninstall key is written under HKLM; writing there needs administrator rights. Both are restored
 * in finally.
 */
using System;
using System.Reflection;
using Microsoft.Win32;
using Xunit;

namespace Snagit.Tests
{
    public class ExtraStepsTests
    {
        private static readonly Assembly ExtraSteps = typeof(SnagitBA.Constants).Assembly;

        /// <summary>
        /// Wraps the arguments in one object array because the entry point takes a single string[],
        /// and returns its exit code.
        /// </summary>
        private static int RunExtraSteps(params string[] args) =>
            (int)ExtraSteps.EntryPoint.Invoke(null, new object[] { args });

        [Fact]
        public void InstallStateExitCodeFollowsPreviousVersionUninstall()
        {
            Assert.Equal(0, RunExtraSteps("ExtraStepsState=install"));
            Assert.Equal(0, RunExtraSteps("ExtraStepsState=repair"));
            Assert.Equal(0, RunExtraSteps());

            // A previous version whose uninstall entry is present: msiexec cannot run here, so the uninstall fails.
            var productCode = "{" + Guid.NewGuid().ToString().ToUpperInvariant() + "}";
            // The private static field is reached by reflection and restored in finally so other
            // tests see the saved list.
            var versions = ExtraSteps.GetType("ExtraSteps.PreviousSnagitDetection")
                .GetField("PreviousSnagitVersions", BindingFlags.NonPublic | BindingFlags.Static);
            var keyPath = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\" + productCode;
            var saved = versions.GetValue(null);
            try
            {
                versions.SetValue(null, new[] { productCode });
                // A listed product with no uninstall entry still gives 0.
                Assert.Equal(0, RunExtraSteps("ExtraStepsState=install"));
                using (var key = Registry.LocalMachine.CreateSubKey(keyPath))
                    key.SetValue("UninstallString", "msiexec.exe /X " + productCode);
                // With the uninstall entry present, install returns 1, while uninstall still
                // returns 0.
                Assert.Equal(1, RunExtraSteps("ExtraStepsState=install"));
                Assert.Equal(0, RunExtraSteps("ExtraStepsState=uninstall"));
            }
            finally
            {
                versions.SetValue(null, saved);
                // false makes deletion quiet when the key was never created.
                Registry.LocalMachine.DeleteSubKeyTree(keyPath, false);
            }
        }
    }
}
