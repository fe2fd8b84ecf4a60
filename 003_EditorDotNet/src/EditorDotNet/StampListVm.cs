/*
 * Stamp gallery node in a folder tree. Each node knows its parent, its depth, its child nodes, the
 * directory its stamps come from, and a display name indented by depth. A node built from stamp
 * packages takes its directory from the first package; when no name has been set, the directory's
 * last segment becomes the name. Filtered lazily creates one detached node with no parent that
 * holds search results, kept apart from the node's own quickstyles.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using EditorDotNet.Stamps;

namespace EditorDotNet
{
    public class StampListVm : QuickstyleListVm
    {
        private string _stampDirectory;
        /// <summary>
        /// The package constructor needs a non-null list because it reads Count, while the
        /// directory constructor leaves this field null.
        /// </summary>
        public List<StampPackageInfo> StampPackages;
        private string _name;
        private bool _isRenamable;
        private string _tabbedName;
        private bool _loaded;
        private bool _loadedThumbnails;
        private StampListVm _filtered;

        public StampListVm(StampListVm parent, string directory)
        {
            _isRenamable = true;
            Children = new ObservableCollection<StampListVm>();
            Parent = parent;
            // Depth counts ancestors, so a root is 0, its child is 1 and a grandchild is 2, and it
            // sets the indent of TabbedName.
            Depth = parent != null ? parent.Depth + 1 : 0;
            StampDirectory = directory;
        }

        public StampListVm(StampListVm parent, string name, List<StampPackageInfo> stampPackages)
        {
            _isRenamable = true;
            Children = new ObservableCollection<StampListVm>();
            Parent = parent;
            Depth = parent != null ? parent.Depth + 1 : 0;
            // Name is set before StampDirectory so the directory setter keeps this name instead of
            // deriving one.
            Name = name;
            StampPackages = stampPackages;
            if (stampPackages.Count > 0)
            {
                StampDirectory = stampPackages[0].Directory;
            }
        }

        public string StampDirectory
        {
            get { return _stampDirectory; }
            set
            {
                // A non-blank value that Path rejects is ignored and the old directory stays; null
                // or whitespace skips the check and is stored as given.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    try
                    {
                        Path.GetFullPath(value);
                        Path.GetFileName(value);
                    }
                    catch (Exception)
                    {
                        // Ignore values that are not valid paths.
                        return;
                    }
                }

                // Trimming makes "C:\Stamps\Arrows\" stored as "C:\Stamps\Arrows", so GetFileName
                // yields "Arrows" rather than an empty string; a name is derived only when the
                // value changed and no name exists yet.
                if (SetProperty(ref _stampDirectory, value?.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), nameof(StampDirectory))
                    && string.IsNullOrEmpty(Name))
                {
                    Name = Path.GetFileName(_stampDirectory);
                }
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (SetProperty(ref _name, value, nameof(Name)))
                {
                    // Three spaces per level, so at depth 2 the name "Arrows" is shown after six
                    // spaces.
                    TabbedName = new string(' ', Depth * 3) + Name;
                }
            }
        }

        public bool IsRenamable
        {
            get { return _isRenamable; }
            set { SetProperty(ref _isRenamable, value, nameof(IsRenamable)); }
        }

        public string TabbedName
        {
            get { return _tabbedName; }
            private set { SetProperty(ref _tabbedName, value, nameof(TabbedName)); }
        }

        public bool Loaded
        {
            get { return _loaded; }
            set { SetProperty(ref _loaded, value, nameof(Loaded)); }
        }

        public bool LoadedThumbnails
        {
            get { return _loadedThumbnails; }
            set { SetProperty(ref _loadedThumbnails, value, nameof(LoadedThumbnails)); }
        }

        public StampListVm Parent { get; }

        public StampListVm Filtered
        {
            // Created on first access with no parent and an empty directory, so its Depth is 0.
            get { return _filtered ?? (_filtered = new StampListVm(null, "")); }
        }

        public int Depth { get; }

        public ObservableCollection<StampListVm> Children { get; }
    }
}
