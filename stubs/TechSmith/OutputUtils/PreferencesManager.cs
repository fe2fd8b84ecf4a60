// Stand-in for the maker's OutputUtils library (not available): an output's preferences kept as an XML file.
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace OutputUtils
{
    public class PreferencesManager<T> where T : class, new()
    {
        private readonly string _path;

        /// <summary>Reads the preferences from the file at path; defaults when it is missing or unreadable.</summary>
        public PreferencesManager(string path)
        {
            _path = path;
            Preferences = Read();
        }

        public T Preferences { get; private set; }

        public void Write()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path)));
            var temp = _path + ".tmp";
            using (var stream = File.Create(temp))
                new XmlSerializer(typeof(T)).Serialize(stream, Preferences);
            if (File.Exists(_path))
                File.Delete(_path);
            File.Move(temp, _path);
        }

        /// <summary>Back to the defaults, on disk too.</summary>
        public void ResetPreferences()
        {
            Preferences = new T();
            Write();
        }

        private T Read()
        {
            if (!File.Exists(_path))
                return new T();
            try
            {
                using (var stream = File.OpenRead(_path))
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream) ?? new T();
            }
            catch (System.InvalidOperationException) // not valid XML for T
            {
                return new T();
            }
            catch (IOException)
            {
                return new T();
            }
        }
    }
}
