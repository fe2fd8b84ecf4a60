namespace EditorDotNet
{
    /// <summary>
    /// Groups together the methods of the interface that are for tool gallery management.
    /// </summary>
    public interface IInteropToolGalleryManager
    {
        /// <summary>
        /// Adds a directory of user stamps.
        /// </summary>
        ///
        /// <param name="directory"> The directory. </param>
        void AddStampCategory(string directory);
    }
}
