using System.IO;
using Newtonsoft.Json;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>Reads and writes one type as a JSON file at a full path (theme files, palettes, favourites shipped beside the program).</summary>
    public interface ISerializer<T>
    {
        void Serialize(string path, bool append, T data);
        T Deserialize(string path);
    }

    /// <summary>The JSON <see cref="ISerializer{T}"/> (registered open-generic by the editor).</summary>
    public class JsonSerializerWrapper<T> : ISerializer<T>
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            NullValueHandling = NullValueHandling.Ignore,
        };

        public void Serialize(string path, bool append, T data)
        {
            using (var writer = new StreamWriter(path, append))
            {
                writer.Write(JsonConvert.SerializeObject(data, Settings));
            }
        }

        /// <summary>The file's object; throws JsonException when the file is not this type's JSON.</summary>
        public T Deserialize(string path)
        {
            return JsonConvert.DeserializeObject<T>(File.ReadAllText(path), Settings);
        }
    }
}
