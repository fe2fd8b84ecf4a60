namespace EditorDotNet.Onboarding
{
    /// <summary>The pages of the callout translation onboarding.</summary>
    public enum TranslationOnboardingTab
    {
        /// <summary>
        /// Main is the page the onboarding goes back to whenever it closes.
        /// </summary>
        Main,
        Export,
        Import
    }
}
