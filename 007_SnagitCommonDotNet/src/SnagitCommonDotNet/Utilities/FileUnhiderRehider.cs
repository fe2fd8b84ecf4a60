using System;
using System.IO;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Clears the Hidden attribute of a file for the life of the object (a hidden file cannot be overwritten by
    /// File.Create or a FileMode.Create stream) and sets it back when disposed, if it was set.
    /// </summary>
    public sealed class FileUnhiderRehider : IDisposable
    {
        private readonly string _path;
        private readonly bool _wasHidden;

        public FileUnhiderRehider(string path)
        {
            _path = path;
            if (File.Exists(path))
            {
                var attributes = File.GetAttributes(path);
                _wasHidden = (attributes & FileAttributes.Hidden) == FileAttributes.Hidden;
                if (_wasHidden)
                {
                    File.SetAttributes(path, attributes & ~FileAttributes.Hidden);
                }
            }
        }

        public void Dispose()
        {
            if (_wasHidden && File.Exists(_path))
            {
                File.SetAttributes(_path, File.GetAttributes(_path) | FileAttributes.Hidden);
            }
        }
    }
}
