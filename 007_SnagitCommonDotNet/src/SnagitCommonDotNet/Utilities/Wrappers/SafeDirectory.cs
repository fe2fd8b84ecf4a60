/*
 * Wraps System.IO directory operations behind IDirectory so failures surface as false or an empty
 * list instead of exceptions. Move tries a rename first and falls back to copy-then-delete on
 * IOException; Move and Copy share the recursive CopyDirectory, which throws and leaves catching
 * to them.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    internal class SafeDirectory : IDirectory
    {
        public bool Move(string source, string destination)
        {
            try
            {
                Directory.Move(source, destination);
                try
                {
                    // After a successful move, turning off access rule protection makes the folder
                    // inherit permissions from its new parent again; the second argument is
                    // ignored when protection is being removed.
                    var directorySecurity = Directory.GetAccessControl(destination);
                    if (directorySecurity != null)
                    {
                        directorySecurity.SetAccessRuleProtection(false, false);
                        Directory.SetAccessControl(destination, directorySecurity);
                    }
                }
                catch (System.Exception)
                {
                    // The folder has moved: failing to re-inherit its permissions does not undo that.
                }
                return true;
            }
            catch (IOException)
            {
                //This will fail when source and destination are on different volumes
                //If it fails, we want to copy the entire directory over
                try
                {
                    // If copying fails part way, the partial destination stays and the source is
                    // untouched; if only the delete fails, both copies remain. Either way the
                    // result is false.
                    CopyDirectory(source, destination);
                    Directory.Delete(source, true);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            catch
            {
                // Any non-IO exception, such as a permissions or argument error, returns false
                // without trying the copy fallback.
                return false;
            }
        }

        public bool Copy(string source, string destination)
        {
            try
            {
                CopyDirectory(source, destination);
                return true;
            }
            catch
            {
                return false;
            }
        }

        private static void CopyDirectory(string source, string destination)
        {
            if (!(Directory.Exists(destination)))
            {
                Directory.CreateDirectory(destination);
            }

            foreach (var file in Directory.GetFiles(source))
            {
                var fileName = Path.GetFileName(file);
                var destinationPath = Path.Combine(destination, fileName);
                // File.Copy without overwrite throws if a same-named file already exists in the
                // destination, which aborts the whole copy.
                File.Copy(file, destinationPath);
            }

            foreach (var directory in Directory.GetDirectories(source))
            {
                var directoryName = Path.GetFileName(directory);
                var directoryPath = Path.Combine(destination, directoryName);
                // Files are copied before recursing, and each subdirectory, even an empty one, is
                // created on entry to its own call.
                CopyDirectory(directory, directoryPath);
            }
        }

        public bool CreateDirectoryIfItDoesntExists(string directoryPath)
        {
            try
            {
                if (!Directory.Exists(directoryPath))
                {
                    Directory.CreateDirectory(directoryPath);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool DeleteIfExists(string directoryPath)
        {
            try
            {
                if (Directory.Exists(directoryPath))
                {
                    Directory.Delete(directoryPath, true);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Exists(string directoryPath)
        {
            return Directory.Exists(directoryPath);
        }

        public bool CanWriteToDirectory(string directoryPath)
        {
            try
            {
                // Probes by creating a randomly named file with a one-byte buffer and
                // DeleteOnClose, so disposing it removes the probe; a missing directory or denied
                // access both give false.
                using (File.Create(Path.Combine(directoryPath, Path.GetRandomFileName()), 1, FileOptions.DeleteOnClose))
                {
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        public IEnumerable<string> Enumerate(string path, string pattern)
        {
            try
            {
                // The sequence is lazy, so only errors thrown by this call itself become an empty
                // array.
                return Directory.EnumerateFiles(path, pattern);
            }
            catch
            {
                return new string[0];
            }
        }

        public IEnumerable<string> GetDirectories(string path)
        {
            try
            {
                return Directory.GetDirectories(path);
            }
            catch
            {
                return new string[0];
            }
        }

        public IEnumerable<string> GetFiles(string path, string searchPattern)
        {
            try
            {
                // A null pattern uses the overload without a filter and so returns every file in
                // the top directory.
                return searchPattern == null ? Directory.GetFiles(path) : Directory.GetFiles(path, searchPattern);
            }
            catch
            {
                return new string[0];
            }
        }
    }
}
