using System;

namespace SnagitCommonDotNet
{
    /// <summary>(Written for the editor's combine-videos dialog, issue 9.)</summary>
    public static class DateTimeExtensions
    {
        /// <summary>The Windows file time of <paramref name="dateTime"/>; 0 for times a file time cannot hold (before 1601).</summary>
        public static long ToFileTimeSafe(this DateTime dateTime)
        {
            try
            {
                return dateTime.ToFileTime();
            }
            catch (ArgumentOutOfRangeException)
            {
                return 0;
            }
        }
    }
}
