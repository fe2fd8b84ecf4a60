using System.Collections.Generic;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    internal sealed class MessageBoxFactory : IMessageBoxFactory
    {
        private readonly ParentHandleProvider _parentHandleProvider;

        public MessageBoxFactory(ParentHandleProvider parentHandleProvider)
        {
            _parentHandleProvider = parentHandleProvider;
        }

        public bool? CreateMessageBox(string message, string title, MessageBoxType boxType)
        {
            switch (boxType)
            {
                case MessageBoxType.YesNo:
                    return new YesNoMessageBox(message, title).ShowDialog();
                case MessageBoxType.Ok:
                    return new OkMessageBox(message, title).ShowDialog();
                case MessageBoxType.RestartConfirmation:
                    return new RestartConfirmationMessageBox(message, title).ShowDialog();
                case MessageBoxType.DeleteConfirmation:
                    return new DeleteConfirmationMessageBox(message, title).ShowDialog();
                default:
                    return null;
            }
        }

        public uint CreateVersatileMessageBox(string message, string title, List<MessageBoxButton> buttons, bool topMost)
        {
            var messageBox = new VersatileCustomMessageBox(message, title, null, null);

            foreach (var button in buttons)
            {
                messageBox.AddButton(button.text, button.id, button.isCancel, button.isDefault);
            }

            return messageBox.ShowDialog();
        }

        public bool? CreateConfirmationDialog(string titleText, string bodyText)
        {
            var dialog = new ConfirmationDialog(titleText, bodyText);
            return dialog.ShowDialog(_parentHandleProvider.Handle);
        }

        public bool? CreateConfirmationDialog(string titleText, string bodyText, string leftButtonText, string rightButtonText)
        {
            var dialog = new ConfirmationDialog(titleText, bodyText, leftButtonText, rightButtonText);
            return dialog.ShowDialog(_parentHandleProvider.Handle);
        }

        public bool? CreateConfirmationDialogWithCancel(string titleText, string bodyText, string leftButtonText, string rightButtonText, out bool cancel)
        {
            var dialog = new ConfirmationDialog(titleText, bodyText, leftButtonText, rightButtonText);
            return dialog.ShowDialogWithCancel(_parentHandleProvider.Handle, out cancel);
        }
    
        /// <summary>
        /// Shows the message of a context (the resource string named after the type, with the parameter in it);
        /// <see cref="ContextualMessageBoxType.ErrorToInternalLog"/> shows nothing.
        /// </summary>
        public ShowMessageResult ShowContextualMessageBox(ContextualMessageBoxType type, string messageParameter)
        {
            var message = ContextualMessages.MessageOf(type, messageParameter);
            if (message == null)
            {
                return new ShowMessageResult(MessageBoxResponse.Cancel, false);
            }

            var answer = new OkMessageBox(message, SnagitCommonDotNetRes.Resources.EditorProductName).ShowDialog();
            return new ShowMessageResult(answer == true ? MessageBoxResponse.Yes : answer == false ? MessageBoxResponse.No : MessageBoxResponse.Cancel, false);
        }
}
}
