/*
 * Lists the integer settings for the IntItem overloads of IRegistryConfig; each member's
 * ConfigItem attribute gives the stored value name, the registry kind, the default, the root and
 * the key path. Every item here is a DWord under HKCU at RegistryKeyPath.SnagitVersion, so all of
 * them share one key.
 */
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

using Microsoft.Win32;

namespace SnagitCommonDotNet.Registry
{
    /// <summary>
    /// Members take implicit values from 0 in order, so inserting one renumbers every member after
    /// it, while the stored value names in the attributes stay the same.
    /// </summary>
    public enum IntItem
    {
        /// <summary>
        /// Argument order is value name, registry kind, default value, root, then key path.
        /// </summary>
        [ConfigItem("OnboardingOpenedCount", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OnboardingOpenedCount,

        /// <summary>
        /// The member name and the stored name differ; the registry value name is the attribute
        /// string, so renaming the member still leaves LastOpenDocType as the stored name.
        /// </summary>
        [ConfigItem("LastOpenDocType", RegistryValueKind.DWord, 1, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        LastOpenDocumentType,

        [ConfigItem("QuickEffectsGalleryHeight", RegistryValueKind.DWord, 132, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        QuickEffectsGalleryHeight,

        [ConfigItem("CaptureWindowPosX", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        CaptureWindowPosX,

        [ConfigItem("CaptureWindowPosY", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        CaptureWindowPosY,

        /// <summary>
        /// Only this item passes a sixth argument, true, to ConfigItem.
        /// </summary>
        [ConfigItem("CaptureCount", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion, true)]
        CaptureCount,

        [ConfigItem("QuickStylesHeight", RegistryValueKind.DWord, 253, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        QuickStylesHeight,

        [ConfigItem("OcrResultHeight", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OcrResultHeight,

        [ConfigItem("OcrResultWidth", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        OcrResultWidth,

        [ConfigItem("InAppNotificationBannerPreference", RegistryValueKind.DWord, 2, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        InAppNotificationBannerPreference,

        [ConfigItem("TUDIOptedIn", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        TUDIOptedIn,

        [ConfigItem("DropZoneHintShown", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        DropZoneHintShown,

        [ConfigItem("TscServer", RegistryValueKind.DWord, 2, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        TscServer,

        // Used by the editor (003)
        [ConfigItem("TrayThumbSize", RegistryValueKind.DWord, 1, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        TrayThumbSize,
        /// <summary>
        /// TrayThumbSize and TrayThumbnailSize are two separate values, both defaulting to 1, so
        /// writing one does not change the other.
        /// </summary>
        [ConfigItem("TrayThumbnailSize", RegistryValueKind.DWord, 1, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        TrayThumbnailSize,
        [ConfigItem("RegIntGalleryHeight", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        RegIntGalleryHeight,
        [ConfigItem("CombineImagesEditHintDisplayValue", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        CombineImagesEditHintDisplayValue,
        [ConfigItem("disableInAppMessaging", RegistryValueKind.DWord, 0, RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        disableInAppMessaging,
    }
}
