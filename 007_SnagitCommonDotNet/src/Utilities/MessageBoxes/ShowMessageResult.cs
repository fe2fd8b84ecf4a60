namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>The answer to a question box (written for the editor's tray and dialogs, issue 9).</summary>
    public enum MessageBoxResponse
    {
        Yes,
        No,
        Cancel,
    }

    public sealed class ShowMessageResult
    {
        public ShowMessageResult(MessageBoxResponse response, bool dontShowAgain)
        {
            MessageBoxResponse = response;
            DontShowAgain = dontShowAgain;
        }

        public MessageBoxResponse MessageBoxResponse { get; }

        /// <summary>The user ticked "don't show this again".</summary>
        public bool DontShowAgain { get; }
    }

    /// <summary>One button of a message box: its text, the id the box returns for it, and its role.</summary>
    public struct ButtonInfo
    {
        public ButtonInfo(string text, uint id, bool isCancel, bool isDefault)
        {
            Text = text;
            Id = id;
            IsCancel = isCancel;
            IsDefault = isDefault;
        }

        public string Text { get; }

        public uint Id { get; }

        public bool IsCancel { get; }

        public bool IsDefault { get; }
    }
}
