/*
 * Errors whose dialog also takes a data string, as in IErrorDialog.Show.
 */
namespace SnagitCommonDotNet.Utilities
{
    public enum ContextSensitiveError
    {
        PluginNotSigned,
        PluginOutputError,
        UnableToDownloadAsset,
    }
}
