using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using SnagitCommonDotNet.Logging;
using SnagitCommonDotNet.Utilities.Wrappers;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Reads and writes one kind of settings as a JSON file in the user's settings folder
    /// (<see cref="ISnagitPaths.UserSettingsDirectory"/>); a file name without a folder is taken from there, and until
    /// the user's file is written, from the defaults shipped beside the program (if any).
    /// </summary>
    public interface ISettingsSerializer<T>
    {
        /// <summary>
        /// Reads the settings; null when the file is absent or unreadable. <paramref name="migrationResolver"/> updates
        /// what was read from an older version; <paramref name="filesToDelete"/> are legacy files removed afterwards.
        /// </summary>
        T MigrateAndDeserialize(string fileName, Action<T> migrationResolver = null, List<string> filesToDelete = null, ICommonMessageLogger logger = null);

        /// <summary>Reads the settings as they are stored; null when the file is absent or unreadable.</summary>
        T DeserializeWithoutMigrating(string fileName);

        /// <summary>Writes the settings (creating the folder).</summary>
        void Serialize(string fileName, T settings);
    }

    /// <summary>The JSON implementation of <see cref="ISettingsSerializer{T}"/>.</summary>
    public class JsonSettingsSerializer<T> : ISettingsSerializer<T>
    {
        private readonly ISnagitPaths _paths;
        private readonly IFileAccessor _fileAccessor;

        public JsonSettingsSerializer(ISnagitPaths paths, IFileAccessor fileAccessor)
        {
            _paths = paths;
            _fileAccessor = fileAccessor;
        }

        public T MigrateAndDeserialize(string fileName, Action<T> migrationResolver = null, List<string> filesToDelete = null, ICommonMessageLogger logger = null)
        {
            var settings = Read(fileName, logger);
            if (settings != null)
            {
                migrationResolver?.Invoke(settings);
            }

            foreach (var file in filesToDelete ?? new List<string>())
            {
                _fileAccessor.DeleteIfExists(PathOf(file));
            }

            return settings;
        }

        public T DeserializeWithoutMigrating(string fileName) => Read(fileName, null);

        public void Serialize(string fileName, T settings)
        {
            var path = PathOf(fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            _fileAccessor.WriteAllText(path, JsonConvert.SerializeObject(settings, Formatting.Indented));
        }

        private T Read(string fileName, ICommonMessageLogger logger)
        {
            var path = PathOf(fileName);
            var shipped = Path.IsPathRooted(fileName) ? null : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
            if (!_fileAccessor.Exists(path) && shipped != null && _fileAccessor.Exists(shipped))
            {
                path = shipped;
            }

            try
            {
                return _fileAccessor.Exists(path) ? JsonConvert.DeserializeObject<T>(_fileAccessor.ReadAllText(path)) : default(T);
            }
            catch (Exception e) when (e is JsonException || e is IOException || e is UnauthorizedAccessException)
            {
                logger?.LogException(e);
                return default(T);
            }
        }

        private string PathOf(string fileName) => Path.IsPathRooted(fileName) ? fileName : Path.Combine(_paths.UserSettingsDirectory, fileName);
    }
}
