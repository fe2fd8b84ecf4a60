using System.Collections.Generic;

namespace EditorDotNet.Tagging
{
    /// <summary>
    /// Tags starts null until a list is assigned.
    /// </summary>
    public class TagList
    {
        // property to hold a list of tags
        public List<string> Tags { get; set; }
    }

    /// <summary>
    /// Files likewise starts null until assigned.
    /// </summary>
    public class FileList
    {
        // property to hold a list of files
        public List<string> Files { get; set; }
    }
}
