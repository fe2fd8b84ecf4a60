namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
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
