/*
 * IOutputInstaller adds an InstallationComplete event to the installer operations of
 * IOutputInstallerInterop. Implementers of IOutputInstaller must provide both.
 */
using System;

namespace SnagitCommonDotNet.Outputs
{
    public interface IOutputInstaller : IOutputInstallerInterop
    {
        event EventHandler InstallationComplete;
    }

    public interface IOutputInstallerInterop
    {
        void InstallOutput(string packageFilePath, bool showUI);
        void LoadInstalledOutput(string pluginId);
        void DoPendingOutputOperations();
        void InstallDefaultOutputs();
        void UninstallOutputs();
        bool UninstallOutput(string pluginId, bool showUI);
        void ShowInstallPermissionsError();
    }
}
