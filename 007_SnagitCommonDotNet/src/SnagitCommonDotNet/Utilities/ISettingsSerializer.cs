using System;
using System.Collections.Generic;
using SnagitCommonDotNet.Logging;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>Reads and writes one kind of settings as a file in the user's settings folder.</summary>
    public interface ISettingsSerializer<T> where T : class
    {
        void Serialize(string fileName, T settings);

        /// <summary>
        /// The settings of <paramref name="fileName"/>; when absent, those of the first of <paramref name="filesToDelete"/>
        /// (older names), passed through <paramref name="migrationResolver"/>, after which the older files are deleted.
        /// </summary>
        T MigrateAndDeserialize(string fileName, Action<T> migrationResolver = null, List<string> filesToDelete = null, ICommonMessageLogger logger = null);

        T DeserializeWithoutMigrating(string fileName);

        T DeserializeFromXml(string xml);
    }
}
