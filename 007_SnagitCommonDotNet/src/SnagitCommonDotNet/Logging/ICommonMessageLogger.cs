/*
 * Logging contract with five severity levels, critical through verbose. Each level has a plain Log
 * method for a message and two LogAndMessage overloads that also take an error type. Only the
 * critical level adds overloads taking an Exception. No caller-information attributes are declared
 * here, so calls through this interface that omit callerPath, callerName and lineNumber pass null,
 * null and 0.
 */
using System;
using SnagitCommonDotNet.Utilities;

namespace SnagitCommonDotNet.Logging
{
    public interface ICommonMessageLogger
    {
        /************** Critical **************/
        void LogCritical(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);
        /// <summary>
        /// Both overloads take the same message and caller values. At every level, only the type of
        /// the error type argument decides which one is called.
        /// </summary>
        void LogAndMessageCritical(ContextSensitiveError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);
        void LogAndMessageCritical(GenericError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);

        /// <summary>
        /// Exception logging exists only at the critical level. To log an exception at a lower
        /// level, a caller must turn it into a message string and use that level's string method.
        /// </summary>
        void LogException(Exception ex, string callerPath = null, string callerName = null, int lineNumber = 0);
        void LogAndMessageException(ContextSensitiveError errorType, Exception ex, string callerPath = null, string callerName = null, int lineNumber = 0);
        void LogAndMessageException(GenericError errorType, Exception ex, string callerPath = null, string callerName = null, int lineNumber = 0);


        /************** Error **************/
        void LogError(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);
        void LogAndMessageError(ContextSensitiveError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);
        void LogAndMessageError(GenericError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);


        /************** Warning **************/
        void LogWarning(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);
        void LogAndMessageWarning(ContextSensitiveError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);
        void LogAndMessageWarning(GenericError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);

        /************** Informational **************/
        void LogInfo(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);
        void LogAndMessageInfo(ContextSensitiveError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);
        void LogAndMessageInfo(GenericError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);

        /************** Verbose **************/
        void LogVerbose(string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);
        void LogAndMessageVerbose(ContextSensitiveError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);
        void LogAndMessageVerbose(GenericError errorType, string logMsg, string callerPath = null, string callerName = null, int lineNumber = 0);
    }
}
