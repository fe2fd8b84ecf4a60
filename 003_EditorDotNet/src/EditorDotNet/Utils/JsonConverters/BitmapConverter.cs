using System;
using System.IO;
using Newtonsoft.Json;

namespace EditorDotNet.Utils.JsonConverters
{
    public class BitmapConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(System.Drawing.Bitmap);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            using (var ms = new MemoryStream(Convert.FromBase64String((string)reader.Value)))
            {
                return new System.Drawing.Bitmap(ms);
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }
    }
}
