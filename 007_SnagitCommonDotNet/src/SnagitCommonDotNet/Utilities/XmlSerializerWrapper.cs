/*
 * Reads and writes one type T as an XML file, through a single XmlSerializer that all wrappers of
 * the same T share.
 */
using System.IO;
using System.Xml.Serialization;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>Reads and writes one type as an XML file (registered open-generic in the container).</summary>
    public interface IXmlSerializer<T>
    {
        void Serialize(string path, bool append, T data);
        T Deserialize(string path);
    }

    public class XmlSerializerWrapper<T> : IXmlSerializer<T>
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(T));

        public void Serialize(string path, bool append, T data)
        {
            // With append false the file is created or emptied first; with append true the new XML
            // goes after whatever the file already holds.
            using (var writer = new StreamWriter(path, append))
            {
                Serializer.Serialize(writer, data);
            }
        }

        public T Deserialize(string path)
        {
            using (var reader = new StreamReader(path))
            {
                return (T)Serializer.Deserialize(reader);
            }
        }
    }
}
