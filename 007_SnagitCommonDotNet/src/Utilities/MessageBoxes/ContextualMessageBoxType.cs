namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>Messages about a context (the newer name of ContextSensitiveError's kind of message).</summary>
    public enum ContextualMessageBoxType
    {
        /// <summary>Goes to the internal log only; the user is not shown a message.</summary>
        ErrorToInternalLog,
        CannotReadCustomStampDirectory,
        FontCopyrights,
        ThemeDelete
    }
}
