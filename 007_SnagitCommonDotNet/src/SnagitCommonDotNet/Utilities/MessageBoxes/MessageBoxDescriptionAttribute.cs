using System;

namespace SnagitCommonDotNet.Utilities.MessageBoxes
{
    /// <summary>Where a message box belongs (the debug menu groups the boxes by it).</summary>
    public enum MessageBoxCategory
    {
        General,
        Capture,
        Editor,
        Library,
        Sharing,
        Themes
    }

    /// <summary>Describes a message box value: its category and the words it can be searched by.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MessageBoxDescriptionAttribute : Attribute
    {
        private readonly string[] _searchTerms;

        public MessageBoxDescriptionAttribute(MessageBoxCategory category, params string[] searchTerms)
        {
            Category = category;
            _searchTerms = searchTerms ?? new string[0];
        }

        public MessageBoxCategory Category { get; }

        /// <summary>The search words joined by spaces (empty when none).</summary>
        public string GetSearchData() => string.Join(" ", _searchTerms);
    }
}
