// Stand-in for the maker's TechSmith.Logging (not available): the product's log. Writes to the trace listeners.
using System.Diagnostics;

namespace TechSmith.Logging
{
    public static class Log
    {
        public static void Error(string message) => Trace.TraceError(message);

        public static void Warning(string message) => Trace.TraceWarning(message);

        public static void Info(string message) => Trace.TraceInformation(message);
    }
}
