#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

using Microsoft.Win32;

namespace SnagitCommonDotNet.Registry
{
    /// <summary>
    /// Each member names a registry value, stored as a DWord, under HKLM (every user of the
    /// machine) or HKCU (the current user). The string, not the member name, is what is read and
    /// written. Changing a string leaves existing settings behind under the old name. Member names
    /// may differ from it, as with EmailOutputOptionEmbedImages. Members are numbered by position,
    /// so inserting one renumbers every member after it. The (bool) casts change nothing, because
    /// true and false are already bool.
    /// </summary>
    public enum BoolItem
    {
        /// <summary>
        /// On a default Windows setup, a standard user can read HKLM but usually cannot write to
        /// it.
        /// </summary>
        [ConfigItem("AllowSystemAudio", RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion)]
        AllowSystemAudio,

        [ConfigItem("AllowOutputManager", RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion)]
        AllowOutputManager,

        [ConfigItem("AllowTUDI", RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion)]
        AllowTUDI,

        [ConfigItem("MobileAppServerEnabled", RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion)]
        MobileAppServerEnabled,

        [ConfigItem("AllowIdentity", RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion)]
        AllowIdentity,

        [ConfigItem("AllowOnlineHelp", RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion)]
        AllowOnlineHelp,

        /// <summary>
        /// The same value name is read from two roots. An enum member can't carry two roots, so
        /// each root gets its own member.
        /// </summary>
        [ConfigItem("DataStoreNoMove", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion)]
        DataStoreNoMoveHKLM,

        [ConfigItem("DataStoreNoMove", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        DataStoreNoMoveHKCU,

        [ConfigItem("LectoraMode", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion)]
        LectoraMode,

        [ConfigItem("NoAutoUpdateSupport", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion)]
        NoAutoUpdateSupport,

        [ConfigItem("NoRegistrationDialogSupport", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion)]
        NoRegistrationDialogSupport,

        /// <summary>
        /// Apart from OnboardingEnabled, this is the only onboarding flag that starts true.
        /// </summary>
        [ConfigItem("OnboardingInstallSnagit", RegistryValueKind.DWord, (bool)true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingInstallSnagit,

        [ConfigItem("OnboardingImageCapture", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingImageCapture,

        [ConfigItem("OnboardingMarkup", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingMarkup,

        [ConfigItem("OnboardingShare", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingShare,

        [ConfigItem("OnboardingSimplify", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingSimplify,

        [ConfigItem("OnboardingSmartMove", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingSmartMove,

        [ConfigItem("OnboardingBuy", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingBuy,

        [ConfigItem("OnboardingOcr", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingOcr,

        [ConfigItem("OnboardingEnabled", RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingEnabled,

        [ConfigItem("OnboardingCompletedGettingStarted", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingCompletedGettingStarted,

        [ConfigItem("OnboardingCompletedWhatsNew", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingCompletedWhatsNew,

        [ConfigItem("OnboardingCombineTemplates", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingCombineTemplates,

        [ConfigItem("OnboardingVideoFromImages", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingVideoFromImages,

        [ConfigItem("OnboardingVideoFromImagesStart", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingVideoFromImagesStart,

        [ConfigItem("DisplayToolBarLabels", RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        DisplayToolBarLabels,

        [ConfigItem("HideSaveToolThemeWarning", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        HideSaveToolThemeWarning,

        [ConfigItem("PanoramicOnboardingShown", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        PanoramicOnboardingShown,

        [ConfigItem("ShowTranslationReviewDiscardWarning", RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        ShowTranslationReviewDiscardWarning,

        [ConfigItem("DefaultOutputsInstalled", RegistryValueKind.DWord, (bool) false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        DefaultOutputsInstalled,

        /// <summary>
        /// Stored as "EmbedImagesInEmail". Search the registry by that string and the code by the
        /// member name.
        /// </summary>
        [ConfigItem("EmbedImagesInEmail", RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        EmailOutputOptionEmbedImages,

        [ConfigItem("ShowVideo1GbWarning", RegistryValueKind.DWord, (bool)true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        ShowVideo1GbWarning,

        /// <summary>
        /// Stored as "UseHTMLClipboard", although the member name is an email option.
        /// </summary>
        [ConfigItem("UseHTMLClipboard", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        EmailOutputOptionsUseHtml,

        /// <summary>
        /// Stored as "PreventTransparentHTMLClipboard".
        /// </summary>
        [ConfigItem("PreventTransparentHTMLClipboard", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        ClipboardOutputOptionPreventTransparency,

        [ConfigItem("ForceSoftwareRendering", RegistryValueKind.DWord, false, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion)]
        ForceSoftwareRendering,

        [ConfigItem("CanvasSnappingEnabled", RegistryValueKind.DWord, true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        CanvasSnappingEnabled,

        [ConfigItem("HideSimplifyTurnOffWarning", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        HideSimplifyTurnOffWarning,

        [ConfigItem("HideSimplifyDetailChgWarning", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        HideSimplifyDetailChgWarning,

        /// <summary>
        /// Stored as "SentProductKey".
        /// </summary>
        [ConfigItem("SentProductKey", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        SentProductKeyToRevulytics,

        [ConfigItem("TrackMultiInputTouchEnabledSent", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        TrackMultiInputTouchEnabledSent,

        [ConfigItem("SentDrawingFallbackGDI", RegistryValueKind.DWord, false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        SentDrawingFallbackGDI,

        [ConfigItem("ForceStopTUDI", RegistryValueKind.DWord, false, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion)]
        ForceStopTUDI,

        [ConfigItem("AllowDeviceAudio", RegistryValueKind.DWord, true, RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion)]
        AllowDeviceAudio,

        [ConfigItem("OnboardingScrollingOrPano", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingScrollingOrPano,

        [ConfigItem("OnboardingFavorites", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingFavorites,

        [ConfigItem("OnboardingRecord", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingRecord,

        [ConfigItem("OnboardingSelectAll", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingSelectAll,

        [ConfigItem("OnboardingGenerativeCamtasiaOnline", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingGenerativeCamtasiaOnline,

        [ConfigItem("OnboardingStepsToCamtasiaEditor", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingStepsToCamtasiaEditor,

        [ConfigItem("OnboardingOpenInCamtasiaOnline", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingOpenInCamtasiaOnline,

        [ConfigItem("OnboardingSeen", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingSeen,

        // Used by the editor (003)
        [ConfigItem("LibraryThemesEnabled", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        LibraryThemesEnabled,
        [ConfigItem("ShowScrollingCaptureWarningPopUp", RegistryValueKind.DWord, (bool)true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        ShowScrollingCaptureWarningPopUp,
        [ConfigItem("MessageBoxButtonResponse", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        MessageBoxButtonResponse,
        [ConfigItem("MessageBoxShowNumber", RegistryValueKind.DWord, (bool)true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        MessageBoxShowNumber,
        [ConfigItem("AssetStoreIntegration", RegistryValueKind.DWord, (bool)true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        AssetStoreIntegration,
        [ConfigItem("ShowThemeStore", RegistryValueKind.DWord, (bool)true, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        ShowThemeStore,
        /// <summary>
        /// The lower-case name is kept as it is. Registry value names are not case-sensitive, but
        /// the C# member name is.
        /// </summary>
        [ConfigItem("defaultToolConfigDownloaded", RegistryValueKind.DWord, (bool)false, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        defaultToolConfigDownloaded,
    }
}
