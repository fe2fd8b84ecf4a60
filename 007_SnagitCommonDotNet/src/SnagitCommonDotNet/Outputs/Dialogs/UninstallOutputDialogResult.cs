/*
 * Choices the dialog for uninstalling an output can return.
 */
namespace SnagitCommonDotNet.Outputs.Dialogs
{
    public enum UninstallOutputDialogResult
    {
        Cancel,
        Uninstall,
        UninstallAndRestart
    }
}
