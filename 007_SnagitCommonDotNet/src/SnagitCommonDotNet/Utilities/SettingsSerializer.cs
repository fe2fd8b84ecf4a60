using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Newtonsoft.Json;
using SnagitCommonDotNet.Logging;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// The settings files of the user's settings folder: ".json" files as JSON, the others as XML.
    /// A file that cannot be read gives null (and is logged).
    /// </summary>
    public sealed class SettingsSerializer<T> : ISettingsSerializer<T> where T : class
    {
        private readonly ISnagitPaths _paths;

        public SettingsSerializer(ISnagitPaths paths)
        {
            _paths = paths;
        }

        private string PathOf(string fileName) => Path.IsPathRooted(fileName) ? fileName : Path.Combine(_paths.UserSettingsDirectory, fileName);

        private static bool IsJson(string fileName) => string.Equals(Path.GetExtension(fileName), ".json", StringComparison.OrdinalIgnoreCase);

        public void Serialize(string fileName, T settings)
        {
            var path = PathOf(fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            if (IsJson(fileName))
            {
                File.WriteAllText(path, JsonConvert.SerializeObject(settings, Formatting.Indented));
                return;
            }

            using (var stream = File.Create(path))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, settings);
            }
        }

        public T MigrateAndDeserialize(string fileName, Action<T> migrationResolver = null, List<string> filesToDelete = null, ICommonMessageLogger logger = null)
        {
            var settings = Read(fileName, logger);
            if (settings == null && filesToDelete != null)
            {
                foreach (var olderFile in filesToDelete)
                {
                    settings = Read(olderFile, logger);
                    if (settings != null)
                    {
                        migrationResolver?.Invoke(settings);
                        Serialize(fileName, settings);
                        break;
                    }
                }
            }

            foreach (var olderFile in filesToDelete ?? new List<string>())
            {
                if (File.Exists(PathOf(olderFile)))
                {
                    File.Delete(PathOf(olderFile));
                }
            }

            return settings;
        }

        public T DeserializeWithoutMigrating(string fileName) => Read(fileName, null);

        public T DeserializeFromXml(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
            }
        }

        private T Read(string fileName, ICommonMessageLogger logger)
        {
            var path = PathOf(fileName);
            if (!File.Exists(path))
            {
                return null;
            }

            try
            {
                if (IsJson(fileName))
                {
                    return JsonConvert.DeserializeObject<T>(File.ReadAllText(path));
                }

                using (var stream = File.OpenRead(path))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
                }
            }
            catch (Exception e) when (e is IOException || e is JsonException || e is InvalidOperationException || e is UnauthorizedAccessException)
            {
                logger?.LogException(e);
                return null;
            }
        }
    }
}
