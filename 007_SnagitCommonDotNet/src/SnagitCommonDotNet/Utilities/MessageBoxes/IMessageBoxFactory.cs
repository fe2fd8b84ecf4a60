using System.Collections.Generic;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    public enum MessageBoxType
    {
        YesNo,
        Ok,
        RestartConfirmation,
        DeleteConfirmation,
        OKAssert,
        FailedOnThemeImport,
        ImportThemeFilePickerFail,
        NoPermissionsToDeleteStamp,
        ResetBackupQuickstyles,
        ResetTheme,
        TrayMultipleWithPinnedItemsClose,
        OfflineActivationDeactivationSucceeded
    }

    /// <summary>Shows the common message boxes and confirmation dialogs (MessageBoxFactory).</summary>
    public interface IMessageBoxFactory
    {
        bool? CreateMessageBox(string message, string title, MessageBoxType boxType);
        uint CreateVersatileMessageBox(string message, string title, List<MessageBoxButton> buttons, bool topMost);
        bool? CreateConfirmationDialog(string titleText, string bodyText);
        bool? CreateConfirmationDialog(string titleText, string bodyText, string leftButtonText, string rightButtonText);
        bool? CreateConfirmationDialogWithCancel(string titleText, string bodyText, string leftButtonText, string rightButtonText, out bool cancel);

        /// <summary>Asks one of the product's known questions (<paramref name="type"/>), optionally with "don't show this again".</summary>
        ShowMessageResult ShowMessageBox(MessageBoxType type, bool showDontShowAgain);

        /// <summary>Shows <paramref name="buttons"/>; the id of the one clicked. <paramref name="dontShowAgainChecked"/> gets the check box's state.</summary>
        uint ShowMessageBox(string message, string title, List<ButtonInfo> buttons, bool showDontShowAgain, ref bool dontShowAgainChecked);
    }
}
