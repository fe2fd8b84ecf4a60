using System;

namespace EditorDotNet
{
    /// <summary>
    /// The global paint properties: what the host's paint control draws with now. The host updates them (IPaintControlPropertiesInterop);
    /// the tools push a tool's properties into them and on to the host (<see cref="SyncGlobalProperties"/>).
    /// </summary>
    public interface IPaintControlProperties : IPaintProperties
    {
        /// <summary>Raised after the host has updated the properties (at the end of its batch).</summary>
        event EventHandler AllPropertiesUpdated;

        /// <summary>The host is in the middle of updating the properties.</summary>
        bool InteropUpdateInProgress { get; }

        /// <summary>Takes the properties (tool included) without telling the host (they came from the host's saved state).</summary>
        void SetProperties(IPaintProperties properties);

        /// <summary>Takes the properties and sends those that changed (all when <paramref name="force"/>) to the host's paint control.</summary>
        void SyncGlobalProperties(IPaintProperties properties, bool force = false);
    }
}
