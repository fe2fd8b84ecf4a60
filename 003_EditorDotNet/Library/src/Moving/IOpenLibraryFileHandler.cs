namespace Library.Moving
{
    /// <summary>Something holding open library files while the library folder moves (the editor's tray).</summary>
    public interface IOpenLibraryFileHandler
    {
        /// <summary>Lets go of the open files; false if one has unsaved changes (the move is cancelled).</summary>
        bool PrepareLibraryMove();

        /// <summary>Reopens the files let go of, at their new place.</summary>
        void RestoreSavedTrayItems(string oldLibraryDirectory);
    }
}
