/*
 * Gives each test instance its own empty temporary root and maps every special folder to a path
 * under it, deleting the whole tree on dispose.
 */
using System;
using System.IO;
using SnagitCommonDotNet.Utilities.Wrappers;

namespace Snagit.Tests
{
    /// <summary>A fresh temporary folder standing for the user's known folders (AppData, ProgramData).</summary>
    internal sealed class TempEnvironment : IEnvironment, IDisposable
    {
        public TempEnvironment()
        {
            // A fresh GUID in "N" form keeps each instance's folder distinct, so tests never share
            // files.
            Root = Path.Combine(Path.GetTempPath(), "SnagitTests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Root);
        }

        public string Root { get; }

        /// <summary>
        /// The path is only computed, not created; for example, ApplicationData becomes Root joined
        /// with "ApplicationData".
        /// </summary>
        public string GetFolderPath(Environment.SpecialFolder folder) => Path.Combine(Root, folder.ToString());

        public string ExpandEnvironmentVariables(string name) => Environment.ExpandEnvironmentVariables(name);

        public void Dispose()
        {
            // Recursive delete; IOException, including a missing folder, is ignored, so disposal
            // doesn't fail on a locked file.
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }
}
