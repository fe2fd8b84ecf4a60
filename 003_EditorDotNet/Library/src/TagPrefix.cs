using System;
using System.Collections.Generic;
using System.Linq;

namespace Library
{
    /// <summary>
    /// The library keeps its own data in a file's keywords as "prefix:value" (the application or web site a capture
    /// came from); plain keywords are the user's tags (prefix <see cref="None"/>).
    /// </summary>
    public sealed class TagPrefix
    {
        public static readonly TagPrefix None = new TagPrefix(string.Empty);
        public static readonly TagPrefix Application = new TagPrefix("application:");
        public static readonly TagPrefix Website = new TagPrefix("website:");

        private static readonly IReadOnlyList<TagPrefix> Prefixes = new[] { Application, Website };

        private TagPrefix(string text)
        {
            Text = text;
        }

        public string Text { get; }

        /// <summary>Splits a keyword into its prefix and its value.</summary>
        public static TagPrefix FromString(string keyword, out string value)
        {
            keyword = keyword ?? string.Empty;
            var prefix = Prefixes.FirstOrDefault(p => keyword.StartsWith(p.Text, StringComparison.OrdinalIgnoreCase));
            if (prefix == null)
            {
                value = keyword.Trim();
                return None;
            }

            value = keyword.Substring(prefix.Text.Length).Trim();
            return prefix;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
