/*
 * Locates the library on disk and reports its health through the Windows Search index it was built
 * over. The status is recomputed on each read, checking the index before the folder. MoveTo
 * retargets the folder paths and tag queries, but the database stays bound to the same index.
 */
using System;
using System.IO;
using WindowsSearch;

namespace Library
{
    /// <summary>The library's store: its folder on disk, queried through Windows Search.</summary>
    public sealed class LibraryStore : ILibraryStore
    {
        /// <summary>
        /// The index is kept so StatusDetail can check whether it is running on each read.
        /// </summary>
        private readonly SearchIndex _index;

        /// <summary>The user's library (LocalAppData\TechSmith\Snagit\DataStore) over the machine's index.</summary>
        public LibraryStore()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TechSmith", "Snagit", "DataStore"),
                   SearchIndex.Default)
        {
        }

        public LibraryStore(string libraryDirectory, SearchIndex index)
        {
            LibraryDirectory = libraryDirectory;
            _index = index;
            // The database is built once from the index and does not depend on LibraryDirectory.
            Database = new WindowsSearchDatabase(index);
        }

        public string LibraryDirectory { get; private set; }

        /// <summary>
        /// This is computed from the current directory, so it follows MoveTo.
        /// </summary>
        public string LibraryMetadataDirectory => Path.Combine(LibraryDirectory, "Metadata");

        /// <summary>
        /// Any detail other than None means NotWorking.
        /// </summary>
        public LibraryStoreStatus Status => StatusDetail == LibraryStoreStatusDetail.None ? LibraryStoreStatus.Working : LibraryStoreStatus.NotWorking;

        public LibraryStoreStatusDetail StatusDetail
        {
            get
            {
                // The search service is checked first, so with the service down and the folder
                // missing the detail is SearchServiceUnavailable.
                if (!_index.IsRunning)
                {
                    return LibraryStoreStatusDetail.SearchServiceUnavailable;
                }

                return Directory.Exists(LibraryDirectory) ? LibraryStoreStatusDetail.None : LibraryStoreStatusDetail.LibraryDirectoryMissing;
            }
        }

        public ILibraryDatabase Database { get; }

        public ITagsQuery CreateTagsQuery()
        {
            // Each query captures the directory current at creation; queries created before MoveTo
            // keep the old folder.
            return new TagsQuery(LibraryDirectory);
        }

        /// <summary>Points the store at the library's new folder (after the library moved).</summary>
        public void MoveTo(string newLibraryDirectory)
        {
            // Only the path changes; nothing on disk is moved and the database is not rebuilt.
            LibraryDirectory = newLibraryDirectory;
        }
    }
}
