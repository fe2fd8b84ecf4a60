namespace SnagitCommonDotNet.OfflineActivation
{
    /// <summary>Offline (de)activation of the licence; the host's licensing implements it and registers it.</summary>
    public interface IOfflineActivation
    {
        /// <summary>
        /// Counterpart of ShowOfflineDeactivationDialog below. The result is the dialog's outcome
        /// as a bool.
        /// </summary>
        bool ShowOfflineActivationDialog();

        /// <summary>Shows the offline deactivation dialog; true when the licence was deactivated (the product then shuts down).</summary>
        bool ShowOfflineDeactivationDialog();
    }

    /// <summary>The product's registration; the host implements it and registers it.</summary>
    public interface IRegistrationManager
    {
        /// <summary>
        /// Ends the product as a whole, not a single window.
        /// </summary>
        void ShutdownSnagit();
    }
}
