using System.Collections.Generic;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    internal sealed class MessageBoxFactory : IMessageBoxFactory, IMessageBoxFactoryInterop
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

        public ShowMessageResult ShowMessageBox(MessageBoxType type, bool showDontShowAgain)
        {
            const uint yes = 1, no = 2, cancel = 3;
            string title, message;
            var question = true;
            switch (type)
            {
                case MessageBoxType.TrayMultipleWithPinnedItemsClose:
                    title = "Close Items";
                    message = "Some of the items you are closing are pinned. Do you want to close the pinned items too?";
                    break;
                default:
                    // The texts of the other types are those of the calls without "don't show again".
                    var known = MessageBoxFactoryExtensions.Messages.TryGetValue(type, out var text);
                    title = known ? text.Title : type.ToString();
                    message = known ? text.Text : type.ToString();
                    question = !known || text.Question;
                    break;
            }

            var messageBox = new VersatileCustomMessageBox(message, title, null, null) { EnableDontShowAgainCheck = showDontShowAgain };
            if (question)
            {
                messageBox.AddButton("Yes", yes, false, true);
                messageBox.AddButton("No", no, false, false);
                messageBox.AddButton("Cancel", cancel, true, false);
            }
            else
            {
                messageBox.AddButton("OK", yes, true, true);
            }
            var clicked = messageBox.ShowDialog();
            var response = !question ? MessageBoxResponse.Ok : clicked == yes ? MessageBoxResponse.Yes : clicked == no ? MessageBoxResponse.No : MessageBoxResponse.Cancel;
            return new ShowMessageResult(response, messageBox.DontShowAgainChecked);
        }

        public uint ShowMessageBox(string message, string title, List<ButtonInfo> buttons, bool showDontShowAgain, ref bool dontShowAgainChecked)
        {
            var messageBox = new VersatileCustomMessageBox(message, title, null, null) { EnableDontShowAgainCheck = showDontShowAgain };
            foreach (var button in buttons)
            {
                messageBox.AddButton(button.Text, button.Id, button.IsCancel, button.IsDefault);
            }

            var clicked = messageBox.ShowDialog();
            dontShowAgainChecked = messageBox.DontShowAgainChecked;
            return clicked;
        }
    }
}
