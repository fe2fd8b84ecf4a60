namespace Library
{
    public enum LibraryStoreStatus
    {
        Working,
        NotWorking,
    }

    /// <summary>Why the store is not working.</summary>
    public enum LibraryStoreStatusDetail
    {
        None,
        SearchServiceUnavailable,
        LibraryDirectoryMissing,
    }
}
