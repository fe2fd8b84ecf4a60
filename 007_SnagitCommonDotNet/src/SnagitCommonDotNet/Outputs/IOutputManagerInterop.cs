/*
 * Declares interop calls that load built-in and installed outputs, check plugin ids and edit
 * rights, list a plugin's supported image extensions, and look up an output's title or icon
 * location by id.
 */
using System;

#pragma warning disable 1591

namespace SnagitCommonDotNet.Outputs
{
    public interface IOutputManagerInterop
    {
        void LoadBuiltInOutput(string id, string title, string description, IntPtr iconHandle,
            DocumentShareType shareTypes);
        void LoadInstalledOutputs();

        StringListContainer GetSupportedImageExtensions(string pluginId);
        bool IsValidPluginId(string pluginId);
        bool CanEditOutputs();
        
        string GetOutputTitleById(string id);
        string GetOutputIconLocationById(string id);
    }
}
