/*
 * Finds earlier product installations by product code and silently removes them.
 * DetectAndUninstallPreviousVersions walks the code list. For each code, RunMsiExecUninstall first
 * asks CheckForUninstallString whether an UninstallString value exists under the HKLM Uninstall
 * key in the registry views the OS has. Only then does it start msiexec and wait for it to finish.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Microsoft.Win32;

namespace ExtraSteps
{
    internal static class PreviousSnagitDetection
    {
        /// <summary>
        /// The list is empty here, so the loop below never runs and no registry or msiexec work
        /// happens.
        /// </summary>
        private static readonly string[] PreviousSnagitVersions =
        {
        };

        private const string HklmUninstallRegKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";

        public static bool DetectAndUninstallPreviousVersions()
        {
            var res = true;

            foreach (var version in PreviousSnagitVersions)
            {
                // Each result replaces the one before, so the method returns the last code's
                // result, or true when there are no codes.
                res = RunMsiExecUninstall(version);
            }

            return res;
        }

        private static bool CheckForUninstallString(string productCode)
        {
            // It's a "64bit OS"
            if (Environment.Is64BitOperatingSystem)
                return (CheckForUninstallString(productCode, RegistryView.Registry64) || CheckForUninstallString(productCode, RegistryView.Registry32));

            // It's "32bit OS" and "32bit Process"
            return CheckForUninstallString(productCode, RegistryView.Registry32);
        }

        private static bool CheckForUninstallString(string productCode, RegistryView view)
        {
            using (var localMachineHive = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, view))
            {
                using (var uninstallHive = localMachineHive.OpenSubKey(HklmUninstallRegKey + productCode))
                {
                    // A missing key makes OpenSubKey return null, and null == true is false, so
                    // this returns false without throwing.
                    if (uninstallHive?.GetValueNames().ToList().Contains("UninstallString") == true)
                        return true;
                }
            }
            return false;
        }

        private static bool RunMsiExecUninstall(string productCode)
        {
            try
            {
                if (CheckForUninstallString(productCode))
                {
                    var uninstallInfo = new ProcessStartInfo
                    {
                        FileName = "msiexec.exe",
                        Arguments = $"/X {productCode} /qn UPGRADINGPRODUCTCODE={{2EF34EAC-A34B-4D4F-9612-519C9BED62A5}}",
                        UseShellExecute = false,
                        Verb = "runas"
                    };

                    var proc = new Process { StartInfo = uninstallInfo };

                    proc.Start();
                    proc.WaitForExit();

                    // ExitCode = 0 indicates success
                    if (proc.ExitCode != 0)
                        return false;
                }
            }
            catch (Exception)
            {
                // Any exception, from the registry or from starting the process, is reported as a
                // failed uninstall.
                return false;
            }
            return true;
        }
    }
}
