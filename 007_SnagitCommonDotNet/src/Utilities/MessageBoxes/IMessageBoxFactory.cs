using System.Collections.Generic;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    public enum MessageBoxType
    {
        YesNo,
        Ok,
        RestartConfirmation,
        DeleteConfirmation,
        OKAssert
    }

    /// <summary>Shows the common message boxes and confirmation dialogs (MessageBoxFactory).</summary>
    public interface IMessageBoxFactory
    {
        bool? CreateMessageBox(string message, string title, MessageBoxType boxType);
        uint CreateVersatileMessageBox(string message, string title, List<MessageBoxButton> buttons, bool topMost);
        bool? CreateConfirmationDialog(string titleText, string bodyText);
        bool? CreateConfirmationDialog(string titleText, string bodyText, string leftButtonText, string rightButtonText);
        bool? CreateConfirmationDialogWithCancel(string titleText, string bodyText, string leftButtonText, string rightButtonText, out bool cancel);
        ShowMessageResult ShowContextualMessageBox(ContextualMessageBoxType type, string messageParameter);
    }
}
