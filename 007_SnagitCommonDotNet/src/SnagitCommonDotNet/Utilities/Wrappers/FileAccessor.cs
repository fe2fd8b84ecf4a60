using System.IO;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>File operations behind an interface, so tests can replace them.</summary>
    public interface IFileAccessor
    {
        bool Exists(string path);
        void Delete(string path);
        bool DeleteIfExists(string path);
        void Copy(string source, string destination);
        void MoveToReplace(string source, string destination);
        string ReadAllText(string path);
        void WriteAllText(string path, string contents);
    }

    public class FileAccessor : IFileAccessor
    {
        public bool Exists(string path) => File.Exists(path);

        public void Delete(string path) => File.Delete(path);

        /// <summary>Deletes the file if it is there; false when it could not be deleted.</summary>
        public bool DeleteIfExists(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    File.Delete(path);
                }
                return true;
            }
            catch (IOException)
            {
                return false;
            }
            catch (System.UnauthorizedAccessException)
            {
                return false;
            }
        }

        /// <summary>Copies the file, overwriting the destination.</summary>
        public void Copy(string source, string destination) => File.Copy(source, destination, true);

        /// <summary>Moves the file onto the destination, replacing any file there.</summary>
        public void MoveToReplace(string source, string destination)
        {
            if (File.Exists(destination))
            {
                File.Delete(destination);
            }
            File.Move(source, destination);
        }

        public string ReadAllText(string path) => File.ReadAllText(path);

        public void WriteAllText(string path, string contents) => File.WriteAllText(path, contents);
    }

    public static class FileAccessorExtensions
    {
        public static Stream CreateStream(this IFileAccessor file, string path, FileMode mode) => new FileStream(path, mode);
    }
}
