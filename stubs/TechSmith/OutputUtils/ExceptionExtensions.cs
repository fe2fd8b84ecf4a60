// Stand-in for the maker's OutputUtils library (not available): tests on an exception and the exceptions it wraps.
using System;
using System.Collections.Generic;
using System.Linq;

namespace OutputUtils
{
    public static class ExceptionExtensions
    {
        /// <summary>True when the exception, or one it wraps (inner or aggregated), is a T.</summary>
        public static bool IsType<T>(this Exception exception) where T : Exception =>
            exception.MeetsCriteria(e => e is T);

        /// <summary>True when the exception, or one it wraps (inner or aggregated), meets the criteria.</summary>
        public static bool MeetsCriteria(this Exception exception, Func<Exception, bool> criteria) =>
            SelfAndWrapped(exception).Any(criteria);

        private static IEnumerable<Exception> SelfAndWrapped(Exception exception)
        {
            if (exception == null)
                yield break;
            yield return exception;

            var wrapped = exception is AggregateException aggregate
                ? aggregate.InnerExceptions
                : (IEnumerable<Exception>)new[] { exception.InnerException };
            foreach (var inner in wrapped.SelectMany(SelfAndWrapped))
                yield return inner;
        }
    }
}
