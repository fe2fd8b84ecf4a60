/*
 * Converts base64 strings in JSON into System.Drawing.Bitmap objects when reading, and CanConvert
 * claims only the Bitmap type.
 */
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

        /// <summary>
        /// Nothing here catches errors: a null token fails the base64 decode, and bytes that are
        /// not an image make the Bitmap constructor throw.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The bitmap reads from this stream for its whole lifetime, so it stays open.
            var ms = new MemoryStream(Convert.FromBase64String((string)reader.Value));
            return new System.Drawing.Bitmap(ms);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }
    }
}
