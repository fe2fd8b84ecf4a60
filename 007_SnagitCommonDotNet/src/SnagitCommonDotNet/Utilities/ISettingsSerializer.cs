using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Newtonsoft.Json;
using SnagitCommonDotNet.Logging;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Reads and writes one type as a settings file named relative to the user settings folder
    /// (<see cref="ISnagitPaths.UserSettingsDirectory"/>): JSON, or XML when the name ends in ".xml".
    /// </summary>
    public interface ISettingsSerializer<T> where T : class
    {
        /// <summary>
        /// The settings in <paramref name="fileName"/>; when that file is missing, the first of <paramref name="filesToDelete"/>
        /// (older names) that can be read takes its place and is written under the new name. <paramref name="migrationResolver"/>
        /// brings what was read up to date. The older files are deleted afterwards. Null when nothing could be read.
        /// </summary>
        T MigrateAndDeserialize(string fileName, Action<T> migrationResolver = null, List<string> filesToDelete = null, ICommonMessageLogger logger = null);

        /// <summary>The settings in <paramref name="fileName"/>, or null.</summary>
        T DeserializeWithoutMigrating(string fileName);

        /// <summary>Settings given as XML text, or null when the text is not this type's XML.</summary>
        T DeserializeFromXml(string xml);

        void Serialize(string fileName, T data);
    }

    public class SettingsSerializer<T> : ISettingsSerializer<T> where T : class
    {
        private readonly ISnagitPaths _paths;

        public SettingsSerializer(ISnagitPaths paths)
        {
            _paths = paths;
        }

        public T MigrateAndDeserialize(string fileName, Action<T> migrationResolver = null, List<string> filesToDelete = null, ICommonMessageLogger logger = null)
        {
            var data = DeserializeWithoutMigrating(fileName, logger);
            if (data == null && filesToDelete != null)
            {
                foreach (var olderName in filesToDelete)
                {
                    data = DeserializeWithoutMigrating(olderName, logger);
                    if (data != null)
                    {
                        migrationResolver?.Invoke(data);
                        Serialize(fileName, data);
                        break;
                    }
                }
            }
            else if (data != null)
            {
                migrationResolver?.Invoke(data);
            }

            foreach (var olderName in filesToDelete ?? new List<string>())
            {
                try
                {
                    File.Delete(PathOf(olderName));
                }
                catch (IOException e)
                {
                    logger?.LogError($"Could not delete {olderName}: {e.Message}");
                }
                catch (UnauthorizedAccessException e)
                {
                    logger?.LogError($"Could not delete {olderName}: {e.Message}");
                }
            }

            return data;
        }

        public T DeserializeWithoutMigrating(string fileName) => DeserializeWithoutMigrating(fileName, null);

        public T DeserializeFromXml(string xml)
        {
            try
            {
                using (var reader = new StringReader(xml ?? string.Empty))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        public void Serialize(string fileName, T data)
        {
            var path = PathOf(fileName);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            if (IsXml(fileName))
            {
                using (var writer = new StreamWriter(path, false))
                {
                    new XmlSerializer(typeof(T)).Serialize(writer, data);
                }
            }
            else
            {
                File.WriteAllText(path, JsonConvert.SerializeObject(data, JsonSerializerWrapper<T>.Settings));
            }
        }

        private T DeserializeWithoutMigrating(string fileName, ICommonMessageLogger logger)
        {
            var path = PathOf(fileName);
            if (!File.Exists(path))
            {
                return null;
            }

            try
            {
                if (IsXml(fileName))
                {
                    using (var reader = new StreamReader(path))
                    {
                        return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
                    }
                }

                return JsonConvert.DeserializeObject<T>(File.ReadAllText(path), JsonSerializerWrapper<T>.Settings);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is JsonException || e is InvalidOperationException)
            {
                logger?.LogError($"Could not read {fileName}: {e.Message}");
                return null;
            }
        }

        private string PathOf(string fileName) => Path.IsPathRooted(fileName) ? fileName : Path.Combine(_paths.UserSettingsDirectory, fileName);

        private static bool IsXml(string fileName) => fileName.EndsWith(".xml", StringComparison.OrdinalIgnoreCase);
    }
}
