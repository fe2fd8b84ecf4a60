using System;
using System.ComponentModel;
using System.Windows.Media;
using Newtonsoft.Json;

namespace EditorDotNet.Utils.JsonConverters
{
    class ColorConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(Color);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            var color = Colors.Transparent;
            try
            {
                color = (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFromString((string)reader.Value);
            }
            // Color is not representable as all string values in serialized colors are not 
            // valid for color._ parsing.
            catch (Exception) { }

            // Not sure of the value that "color" will have in this case. Forcing it down 
            // to something known, and supported other areas of the application.
            if (color.A == 0)
                color = Colors.Transparent;

            return color;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(TypeDescriptor.GetConverter(typeof(Color)).ConvertToString(value));
        }
    }
}
