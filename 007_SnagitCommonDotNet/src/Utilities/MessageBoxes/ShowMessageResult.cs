namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>The user's answer to a message box.</summary>
    public enum MessageBoxResponse
    {
        Yes,
        No,
        Cancel
    }

    /// <summary>What a message box returned: the answer and whether "don't show again" was ticked.</summary>
    public class ShowMessageResult
    {
        public MessageBoxResponse MessageBoxResponse { get; set; }

        public bool DontShowAgain { get; set; }
    }

    /// <summary>The text of each contextual message: the resource string named after its type, or a plain fallback.</summary>
    public static class ContextualMessages
    {
        /// <summary>The message to show; null for messages that only go to the log.</summary>
        public static string MessageOf(ContextualMessageBoxType type, string messageParameter)
        {
            if (type == ContextualMessageBoxType.ErrorToInternalLog)
            {
                return null;
            }

            var format = SnagitCommonDotNetRes.Resources.ResourceManager.GetString(type.ToString());
            if (string.IsNullOrEmpty(format))
            {
                return string.IsNullOrEmpty(messageParameter) ? type.ToString() : type + ": \"" + messageParameter + "\"";
            }

            return format.Contains("{0}") ? string.Format(format, messageParameter) : format;
        }
    }
}
