using System;
using System.Runtime.CompilerServices;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;

namespace SnagitCommonDotNet.Logging
{
    /// <summary>
    /// The logger's forms that take the newer message kinds (MessageBoxType, ContextualMessageBoxType), as the editor
    /// calls them: each logs, and shows the user the matching message where there is one.
    /// </summary>
    public static class CommonMessageLoggerExtensions
    {
        /// <summary>
        /// The Caller* attributes fill in the calling code's file, member and line. These are then
        /// handed on to the logger's plain parameters.
        /// </summary>
        public static void LogAndMessageError(this ICommonMessageLogger logger, MessageBoxType type, string logMsg,
            [CallerFilePath] string callerPath = null, [CallerMemberName] string callerName = null, [CallerLineNumber] int lineNumber = 0)
        {
            // OKAssert marks a state that should not happen: it is logged for the developers, not shown.
            logger.LogError(logMsg, callerPath, callerName, lineNumber);
        }

        public static void LogAndMessageError(this ICommonMessageLogger logger, ContextualMessageBoxType type, string logMsg,
            [CallerFilePath] string callerPath = null, [CallerMemberName] string callerName = null, [CallerLineNumber] int lineNumber = 0)
        {
            // ErrorToInternalLog only logs. Every other kind also shows
            // ContextSensitiveError.UnableToDownloadAsset, with logMsg as its text.
            if (type == ContextualMessageBoxType.ErrorToInternalLog)
            {
                logger.LogError(logMsg, callerPath, callerName, lineNumber);
                return;
            }

            logger.LogAndMessageError(ContextSensitiveError.UnableToDownloadAsset, logMsg, callerPath, callerName, lineNumber);
        }

        /// <summary>
        /// Same split for exceptions: the dialog, when shown, gets ex.Message.
        /// </summary>
        public static void LogAndMessageException(this ICommonMessageLogger logger, ContextualMessageBoxType type, Exception ex,
            [CallerFilePath] string callerPath = null, [CallerMemberName] string callerName = null, [CallerLineNumber] int lineNumber = 0)
        {
            if (type == ContextualMessageBoxType.ErrorToInternalLog)
            {
                logger.LogException(ex, callerPath, callerName, lineNumber);
                return;
            }

            logger.LogAndMessageException(ContextSensitiveError.UnableToDownloadAsset, ex, callerPath, callerName, lineNumber);
        }
    }
}
