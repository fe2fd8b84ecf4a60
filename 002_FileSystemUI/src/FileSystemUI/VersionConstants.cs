/*
 * Holds two compile-time string constants for the current year and version.
 */
namespace FileSystemUI
{
    internal static class VersionConstants
    {
        public const string CurrYear = "2019";
        public const string CurrVersion = "4.0.1";
    }
}
