using System;

namespace SnagitCommonDotNet.Outputs
{
    /// <summary>An output was turned on or off (<see cref="OutputViewModel.IsEnabled"/>).</summary>
    public class OutputEnabledStateChangedEventArgs : EventArgs
    {
        public OutputEnabledStateChangedEventArgs(OutputViewModel outputVm)
        {
            OutputVm = outputVm;
        }

        public OutputViewModel OutputVm { get; }
    }

    public static class OutputManagerExtensions
    {
        /// <summary>The older name of <see cref="IOutputManager.ConvertPluginIdToOutputId"/>.</summary>
        public static string ConvertIdToOutputId(this IOutputManager outputManager, string pluginId) => outputManager.ConvertPluginIdToOutputId(pluginId);
    }
}
