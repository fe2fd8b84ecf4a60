namespace Library
{
    /// <summary>The library's store: the folder of captures and the search index over it.</summary>
    public interface ILibraryStore
    {
        /// <summary>The folder holding the library's captures.</summary>
        string LibraryDirectory { get; }

        /// <summary>The folder holding the library's own data (thumbnails, icons, conversion state).</summary>
        string LibraryMetadataDirectory { get; }

        LibraryStoreStatus Status { get; }

        LibraryStoreStatusDetail StatusDetail { get; }

        /// <summary>The search index the store queries (Windows Search).</summary>
        ILibraryDatabase Database { get; }

        /// <summary>A query for every tag used by the library's files.</summary>
        ITagsQuery CreateTagsQuery();
    }
}
