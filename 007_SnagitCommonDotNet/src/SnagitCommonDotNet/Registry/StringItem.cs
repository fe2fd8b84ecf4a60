/*
 * Lists the string settings, each a String registry value whose ConfigItem attribute names it and
 * gives its default, its root and the SnagitVersion key path.
 */
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

using Microsoft.Win32;

namespace SnagitCommonDotNet.Registry
{
    public enum StringItem
    {
        /// <summary>
        /// This item and the next sit under HKLM while the rest sit under HKCU, so writing these
        /// two is subject to machine-wide registry permissions.
        /// </summary>
        [ConfigItem("AccessoryInstallPath", RegistryValueKind.String, "", RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion)]
        AccessoryInstallPath,

        /// <summary>
        /// The member name and the stored name differ: the value read is AppDataPath.
        /// </summary>
        [ConfigItem("AppDataPath", RegistryValueKind.String, "", RegistryKeyRoot.HKLM, RegistryKeyPath.SnagitVersion)]
        UserSettingsPath,

        [ConfigItem("RevulyticsConfigPath", RegistryValueKind.String, "", RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        RevulyticsConfigPath,

        [ConfigItem("RevulyticsProductID", RegistryValueKind.String, "", RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        RevulyticsProductID,

        [ConfigItem("RevulyticsURL", RegistryValueKind.String, "", RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        RevulyticsURL,

        [ConfigItem("RevulyticsAesKey", RegistryValueKind.String, "", RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        RevulyticsAesKey,

        /// <summary>When set, the asset store's address (instead of the server set's); a local server for tests and runs.</summary>
        [ConfigItem("AssetStoreUrl", RegistryValueKind.String, "", RegistryKeyRoot.HKCU, RegistryKeyPath.SnagitVersion)]
        AssetStoreUrl,
    }
}
