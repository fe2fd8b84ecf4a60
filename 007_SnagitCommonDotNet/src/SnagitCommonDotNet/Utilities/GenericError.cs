/*
 * Errors shown by IErrorDialog.Show without extra data, covering plugin install and compatibility,
 * translation data, and disabled or missing video and panoramic features.
 */
namespace SnagitCommonDotNet.Utilities
{
    public enum GenericError
    {
        OldPlugin,
        InvalidPlugin,
        IncompatiblePluginSnagitIsNewer,
        IncompatiblePluginPluginIsNewer,
        NoPermissionToInstallPlugin,
        PluginUpdateError,
        InvalidTranslationData,
        UnsupportedXliffVersion,
        TargetLanguagesMissing,
        VideoDisabled,
        VideoMediaPackNotInstalled,
        PanoramicDisabled,

        UnableToStartDownload,
        NewPlugin,

    }
}
