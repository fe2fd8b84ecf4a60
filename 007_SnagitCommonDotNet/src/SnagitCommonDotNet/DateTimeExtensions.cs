using System;

namespace SnagitCommonDotNet
{
    /// <summary>Conversions of dates and times.</summary>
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
