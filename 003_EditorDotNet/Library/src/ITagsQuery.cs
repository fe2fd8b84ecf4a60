namespace Library
{
    /// <summary>A Windows Search query over the library's files.</summary>
    public interface ITagsQuery
    {
        string BuildSqlString();
    }

    /// <summary>Every keyword (tag) of the files in the library folder, one row per keyword.</summary>
    public sealed class TagsQuery : ITagsQuery
    {
        private readonly string _libraryDirectory;

        public TagsQuery(string libraryDirectory)
        {
            _libraryDirectory = libraryDirectory;
        }

        /// <summary>
        /// GROUP ON gives one row per keyword. Quotes in the folder are doubled, so a path with a
        /// single quote stays inside the SCOPE string.
        /// </summary>
        public string BuildSqlString()
        {
            return "GROUP ON System.Keywords OVER (SELECT System.ItemPathDisplay FROM SystemIndex " +
                   $"WHERE SCOPE='file:{_libraryDirectory.Replace("'", "''")}')";
        }
    }
}
