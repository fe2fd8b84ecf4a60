using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>A bitmap loaded from a file (a BitmapImage behind an interface, so that its users can be given another).</summary>
    public interface IBitmapImage
    {
        Uri UriSource { get; set; }

        /// <summary>The loaded image (a BitmapSource), once EndInit has run.</summary>
        object Image { get; }

        void BeginInit();

        void EndInit();
    }

    public sealed class BitmapImageWrapper : IBitmapImage
    {
        private readonly BitmapImage _image;

        public BitmapImageWrapper(BitmapImage image)
        {
            _image = image;
        }

        public Uri UriSource
        {
            get => _image.UriSource;
            set => _image.UriSource = value;
        }

        public object Image => _image;

        public void BeginInit() => _image.BeginInit();

        public void EndInit() => _image.EndInit();
    }

    /// <summary>File-system helpers over the directory and file wrappers.</summary>
    public static class FileSystemWrapperExtensions
    {
        /// <summary>The files of a folder (none when it does not exist).</summary>
        public static IEnumerable<FileInfo> GetFileInfo(this IDirectory directory, string path) =>
            directory.Exists(path) ? new DirectoryInfo(path).GetFiles() : Enumerable.Empty<FileInfo>();

        public static Stream CreateStream(this IFileAccessor file, string path, FileMode mode) => new FileStream(path, mode);
    }
}
