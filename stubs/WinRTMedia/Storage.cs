// Stand-in for Windows.Storage (WinRT; not served): files and folders by path, over System.IO, and a file's video
// properties (read from the file, as the shell does, through the WindowsAPICodePack stand-in).
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;

namespace Windows.Storage
{
    public enum StorageDeleteOption
    {
        Default,
        PermanentDelete,
    }

    public sealed class StorageFolder
    {
        private StorageFolder(string path)
        {
            Path = path;
        }

        public string Path { get; }

        public static Task<StorageFolder> GetFolderFromPathAsync(string path)
        {
            if (!Directory.Exists(path))
            {
                throw new FileNotFoundException("No such folder.", path);
            }

            return Task.FromResult(new StorageFolder(System.IO.Path.GetFullPath(path)));
        }

        /// <summary>Creates the file <paramref name="desiredName"/> here; fails if it exists (CreationCollisionOption.FailIfExists).</summary>
        public Task<StorageFile> CreateFileAsync(string desiredName)
        {
            var path = System.IO.Path.Combine(Path, desiredName);
            using (new FileStream(path, FileMode.CreateNew))
            {
            }

            return Task.FromResult(new StorageFile(path));
        }
    }

    public sealed class StorageFile
    {
        internal StorageFile(string path)
        {
            Path = path;
            Properties = new StorageItemContentProperties(this);
        }

        public string Path { get; private set; }

        public string Name => System.IO.Path.GetFileName(Path);

        public StorageItemContentProperties Properties { get; }

        public static Task<StorageFile> GetFileFromPathAsync(string path)
        {
            if (!File.Exists(path))
            {
                throw new FileNotFoundException("No such file.", path);
            }

            return Task.FromResult(new StorageFile(System.IO.Path.GetFullPath(path)));
        }

        /// <summary>Moves the file into <paramref name="destinationFolder"/> under its name (fails if one is there).</summary>
        public Task MoveAsync(StorageFolder destinationFolder)
        {
            var target = System.IO.Path.Combine(destinationFolder.Path, Name);
            if (!string.Equals(System.IO.Path.GetFullPath(target), Path, StringComparison.OrdinalIgnoreCase))
            {
                File.Move(Path, target);
                Path = target;
            }

            return Task.CompletedTask;
        }

        public Task DeleteAsync(StorageDeleteOption option)
        {
            // The option is ignored and the file is always removed for good here, unlike Windows,
            // where Default sends it to the Recycle Bin.
            if (File.Exists(Path))
            {
                File.Delete(Path);
            }

            return Task.CompletedTask;
        }
    }

    public sealed class StorageItemContentProperties
    {
        private readonly StorageFile _file;

        internal StorageItemContentProperties(StorageFile file)
        {
            _file = file;
        }

        public Task<VideoProperties> GetVideoPropertiesAsync()
        {
            using (var properties = new ShellPropertyCollection(_file.Path))
            {
                object Value(string name) => properties.FirstOrDefault(p => p.CanonicalName.Equals(name, StringComparison.OrdinalIgnoreCase))?.ValueAsObject;
                return Task.FromResult(new VideoProperties
                {
                    Width = Value("System.Video.FrameWidth") as uint? ?? 0,
                    Height = Value("System.Video.FrameHeight") as uint? ?? 0,
                    Duration = TimeSpan.FromTicks((long)(Value("System.Media.Duration") as ulong? ?? 0)),
                });
            }
        }
    }

    /// <summary>A video file's properties (Windows.Storage.FileProperties.VideoProperties; its callers import Windows.Storage).</summary>
    public sealed class VideoProperties
    {
        public uint Width { get; set; }

        public uint Height { get; set; }

        public TimeSpan Duration { get; set; }
    }
}
