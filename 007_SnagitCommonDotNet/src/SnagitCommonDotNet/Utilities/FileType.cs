using System;
using System.Collections.Generic;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>A kind of file, by extension.</summary>
    public sealed class FileType
    {
        public static readonly FileType Snagx = new FileType("snagx");
        public static readonly FileType Mp4 = new FileType("mp4");
        public static readonly FileType Gif = new FileType("gif");

        private FileType(string extension)
        {
            Extension = extension;
        }

        /// <summary>The extension, without the dot.</summary>
        public string Extension { get; }

        /// <summary>The types the editor saves captures in by itself (autosave into the library).</summary>
        public static IReadOnlyList<FileType> AutoSaveTypes { get; } = new[] { Snagx, Mp4, Gif };

        /// <summary>The type of an extension, with or without its dot.</summary>
        public static FileType FromString(string extension)
        {
            return new FileType((extension ?? string.Empty).TrimStart('.'));
        }

        public override string ToString() => Extension;
    }

    public sealed class FileTypeComparer : IEqualityComparer<FileType>
    {
        private readonly StringComparer _comparer;

        private FileTypeComparer(StringComparer comparer)
        {
            _comparer = comparer;
        }

        public static FileTypeComparer ExtensionIgnoreCase { get; } = new FileTypeComparer(StringComparer.OrdinalIgnoreCase);

        public bool Equals(FileType x, FileType y) => _comparer.Equals(x?.Extension, y?.Extension);

        public int GetHashCode(FileType obj) => _comparer.GetHashCode(obj?.Extension ?? string.Empty);
    }
}
