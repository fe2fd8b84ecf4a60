namespace BottomPanel
{
    /// <summary>
    /// Same name as EditorDotNet.BottomPanel.IBottomPanelInterop; qualify by namespace where both
    /// are in scope.
    /// </summary>
    public interface IBottomPanelInterop: Panels.IPanelInterop
    {
        /// <summary>
        /// Shows the onboarding tip that replaces the Tray
        /// </summary>
        void ShowTrayOnboardingPopup();

        /// <summary>
        /// Show onboarding popup
        /// </summary>
        bool ShowEffectsOnboardingPopup();
    }
}
