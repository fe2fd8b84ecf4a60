// Stand-in for the maker's WPFCommonControls.ExtensionMethods numeric helpers (library not available).
using System;

namespace WPFCommonControls.ExtensionMethods
{
    public static class NumericExtensions
    {
        /// <summary>The value limited to [min, max].</summary>
        public static int Clamp(this int value, int min, int max) => Math.Max(min, Math.Min(max, value));

        /// <summary>The value limited to [min, max].</summary>
        public static double Clamp(this double value, double min, double max) => Math.Max(min, Math.Min(max, value));
    }
}
