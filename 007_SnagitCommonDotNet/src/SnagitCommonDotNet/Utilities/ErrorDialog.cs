/*
 * Maps an error value to a localized text and shows it in a WPF message box through the UI thread,
 * handing back the button the user pressed. The text is looked up by the enum value's name.
 */
using System.Windows;
using MessageBoxResult = SnagitCommonDotNet.Utilities.MessageBoxResult;
using SnagitCommonDotNetRes;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Shows the localized message for an error (resource "Error" + the error's name; a context-sensitive message
    /// formats the data into it). PluginNotSigned asks Yes/No; the others only inform.
    /// </summary>
    internal sealed class ErrorDialog : IErrorDialog
    {
        private readonly ParentHandleProvider _parentHandleProvider;

        public ErrorDialog(ParentHandleProvider parentHandleProvider)
        {
            _parentHandleProvider = parentHandleProvider;
        }

        public MessageBoxResult Show(GenericError errorType)
        {
            return ShowMessage(GetMessage(errorType.ToString()), MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public MessageBoxResult Show(ContextSensitiveError errorType, string data)
        {
            // The text is a composite format string: "Cannot open {0}" with data a.png gives
            // "Cannot open a.png"; a missing resource makes the bare error name the format.
            var message = string.Format(GetMessage(errorType.ToString()), data);
            return errorType == ContextSensitiveError.PluginNotSigned
                ? ShowMessage(message, MessageBoxButton.YesNo, MessageBoxImage.Warning)
                : ShowMessage(message, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        internal static string GetMessage(string errorName)
        {
            // Falls back to the error name, so a dialog still shows something; a null culture
            // makes ResourceManager use the current UI culture.
            return Resources.ResourceManager.GetString("Error" + errorName, Resources.Culture) ?? errorName;
        }

        private MessageBoxResult ShowMessage(string message, MessageBoxButton buttons, MessageBoxImage image)
        {
            // Set inside the UI-thread delegate; None is what comes back if that delegate has not
            // run.
            var result = MessageBoxResult.None;
            UtilityMethods.CallOnUIThread(() =>
            {
                var owner = _parentHandleProvider.Handle;
                var title = Resources.ResourceManager.GetString("ErrorDialogTitle", Resources.Culture);
                // The WPF result is converted by its numeric value into the library's own
                // MessageBoxResult, so the two enums' numbers have to match.
                result = (MessageBoxResult)(int)MessageBox.Show(message, title, buttons, image);
            }, true);
            return result;
        }
    }
}
