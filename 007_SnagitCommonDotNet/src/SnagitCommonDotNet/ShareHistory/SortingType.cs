/*
 * Orders share history entries by date, name or destination.
 */
#pragma warning disable 1591 // Missing XML comment for publicly visible type or member

namespace SnagitCommonDotNet.ShareHistory
{
    public enum SortingType
    {
        Date,
        Name,
        Destination
    }
}
