/*
 * Turns each log call into one text line and hands it to Trace.WriteLine, so where the line ends
 * up depends on the trace listeners set for the process. Every level has the same three shapes: a
 * plain Log method, a LogAndMessage form taking a ContextSensitiveError that shows the dialog with
 * the log text or exception message as its data, and one taking a GenericError that shows only
 * that error's own message. Each LogAndMessage form writes the log line before it shows the
 * dialog.
 */
using System;
using System.Diagnostics;
using System.IO;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.Logging
{
    /// <summary>
    /// Writes log lines ("level file:line member: message") to the trace listeners; the LogAndMessage* forms also
    /// show the error's message to the user.
    /// </summary>
    public sealed class CommonMessageLogger : ICommonMessageLogger
    {
        /// <summary>
        /// Only the LogAndMessage forms use it; the plain Log methods never touch it.
        /// </summary>
        private readonly IErrorDialog _errorDialog;

        public CommonMessageLogger(IErrorDialog errorDialog)
        {
            _errorDialog = errorDialog;
        }

        /// <summary>
        /// These parameters carry no Caller attributes in this class, so the location is only what
        /// the caller passes; the extension methods fill them through CallerFilePath,
        /// CallerMemberName and CallerLineNumber and forward them here.
        /// </summary>
        public void LogCritical(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => Write("Critical", logMsg, callerPath, callerName, lineNumber);
        public void LogAndMessageCritical(ContextSensitiveError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) { LogCritical(logMsg, callerPath, callerName, lineNumber); _errorDialog.Show(errorType, logMsg); }
        public void LogAndMessageCritical(GenericError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) { LogCritical(logMsg, callerPath, callerName, lineNumber); _errorDialog.Show(errorType); }

        /// <summary>
        /// The line carries ex.ToString(), that is type, message and stack trace; a null exception
        /// still writes a line, with an empty message.
        /// </summary>
        public void LogException(Exception ex, string callerPath = null, string callerName = null, int lineNumber = 0) => Write("Exception", ex?.ToString(), callerPath, callerName, lineNumber);
        /// <summary>
        /// The dialog gets only ex.Message, without the stack trace; a null exception passes null
        /// as the data.
        /// </summary>
        public void LogAndMessageException(ContextSensitiveError errorType, Exception ex, string callerPath = null, string callerName = null, int lineNumber = 0) { LogException(ex, callerPath, callerName, lineNumber); _errorDialog.Show(errorType, ex?.Message); }
        public void LogAndMessageException(GenericError errorType, Exception ex, string callerPath = null, string callerName = null, int lineNumber = 0) { LogException(ex, callerPath, callerName, lineNumber); _errorDialog.Show(errorType); }

        public void LogError(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => Write("Error", logMsg, callerPath, callerName, lineNumber);
        public void LogAndMessageError(ContextSensitiveError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) { LogError(logMsg, callerPath, callerName, lineNumber); _errorDialog.Show(errorType, logMsg); }
        public void LogAndMessageError(GenericError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) { LogError(logMsg, callerPath, callerName, lineNumber); _errorDialog.Show(errorType); }

        public void LogWarning(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => Write("Warning", logMsg, callerPath, callerName, lineNumber);
        public void LogAndMessageWarning(ContextSensitiveError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) { LogWarning(logMsg, callerPath, callerName, lineNumber); _errorDialog.Show(errorType, logMsg); }
        public void LogAndMessageWarning(GenericError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) { LogWarning(logMsg, callerPath, callerName, lineNumber); _errorDialog.Show(errorType); }

        public void LogInfo(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => Write("Info", logMsg, callerPath, callerName, lineNumber);
        public void LogAndMessageInfo(ContextSensitiveError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) { LogInfo(logMsg, callerPath, callerName, lineNumber); _errorDialog.Show(errorType, logMsg); }
        public void LogAndMessageInfo(GenericError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) { LogInfo(logMsg, callerPath, callerName, lineNumber); _errorDialog.Show(errorType); }

        public void LogVerbose(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) => Write("Verbose", logMsg, callerPath, callerName, lineNumber);
        public void LogAndMessageVerbose(ContextSensitiveError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) { LogVerbose(logMsg, callerPath, callerName, lineNumber); _errorDialog.Show(errorType, logMsg); }
        public void LogAndMessageVerbose(GenericError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0) { LogVerbose(logMsg, callerPath, callerName, lineNumber); _errorDialog.Show(errorType); }

        /// <summary>
        /// Example: level Error, callerPath C:\src\Tray.cs, lineNumber 42, callerName Open and
        /// message failed give "&lt;local time&gt; Error Tray.cs:42 Open: failed".
        /// </summary>
        public static string Format(string level, string logMsg, string callerPath, string callerName, int lineNumber)
        {
            // Only the file name of the path is kept; without a path the line number is dropped as
            // well, even when it is not zero.
            var where = string.IsNullOrEmpty(callerPath) ? string.Empty : $"{Path.GetFileName(callerPath)}:{lineNumber} ";
            var member = string.IsNullOrEmpty(callerName) ? string.Empty : callerName + ": ";
            // Local time to the second, in an order that sorts as text; a null message leaves the
            // line ending after the member part.
            return $"{DateTime.Now:yyyy-MM-dd HH:mm:ss} {level} {where}{member}{logMsg}";
        }

        private static void Write(string level, string logMsg, string callerPath, string callerName, int lineNumber)
        {
            Trace.WriteLine(Format(level, logMsg, callerPath, callerName, lineNumber));
        }
    }
}
