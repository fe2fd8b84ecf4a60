using System.Collections.Generic;
using FileSystemUI.ViewModels;

namespace FileSystemUI.Interfaces
{
    /// <summary>
    /// The import manager interface
    /// </summary>
    public interface IImportManager
    {
        /// <summary>
        /// Gets a full drive hierarchy of the user
        /// </summary>
        /// <returns>List of the user's drive hierarchy</returns>
        List<FileSystemFolderViewModel> GetFullDriveHierarchy();
    }
}
