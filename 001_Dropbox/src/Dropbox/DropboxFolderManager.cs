/*
 * Builds the folder browser's tree from one recursive listing of the whole Dropbox. Entries are
 * sorted so that each parent is placed before its children, and a case-insensitive path dictionary
 * then links each entry under its parent. A failed listing yields an empty list, so the browser
 * still gets the root.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FileSystemUI.Interfaces;
using FileSystemUI.ViewModels;

namespace Dropbox
{
    /// <summary>
    /// Gives the folder browser the user's Dropbox: one root item (Id "/") holding the tree of folders and files.
    /// Ids are Dropbox paths.
    /// </summary>
    public class DropboxFolderManager : IImportManager
    {
        public static DropboxFolderManager Instance { get; } = new DropboxFolderManager();

        private DropboxFolderManager()
        {
        }

        public List<FileSystemFolderViewModel> GetFullDriveHierarchy()
        {
            // The root is keyed as "/" in the dictionary below, because top-level entries have an
            // empty parent path.
            var root = new FileSystemFolderViewModel
            {
                Id = "/",
                Name = Properties.Resources.RootFolderName,
                Type = FileSystemFolderViewModel.FileType.Folder,
                IsExpanded = true
            };

            // "" asks for the root and true asks for every level, so this one call returns the
            // whole tree flat.
            var entries = DropboxApi.ListFolder("", true) ?? new List<Api.Files.Metadata>();
            var items = new Dictionary<string, FileSystemFolderViewModel>(StringComparer.OrdinalIgnoreCase) { ["/"] = root };
            // Ordering by the count of '/' puts parents first, since "/Photos" (1) sorts before
            // "/Photos/a.png" (2). Within a level, folders come before files (IsFile false sorts
            // first), then names in culture order.
            foreach (var entry in entries.Where(e => !e.IsDeleted).OrderBy(e => e.PathDisplay.Count(c => c == '/'))
                         .ThenBy(e => e.IsFile).ThenBy(e => e.Name, StringComparer.CurrentCultureIgnoreCase))
            {
                var item = new FileSystemFolderViewModel
                {
                    Id = entry.PathDisplay,
                    Name = entry.Name,
                    Type = entry.IsFolder ? FileSystemFolderViewModel.FileType.Folder : FileSystemFolderViewModel.FileType.File
                };
                // For "/Photos/a.png" this gives "/Photos"; for "/a.png" it gives "", which is
                // mapped to the root key.
                var parentPath = entry.PathDisplay.Substring(0, entry.PathDisplay.LastIndexOf('/'));
                // An entry whose parent is not in the dictionary is not attached anywhere and so
                // does not appear in the tree.
                if (items.TryGetValue(parentPath == "" ? "/" : parentPath, out var parent))
                    parent.Children.Add(item);
                items[entry.PathDisplay] = item;
            }

            // Only the root is returned; everything else is reached through its Children.
            return new List<FileSystemFolderViewModel> { root };
        }
    }
}
