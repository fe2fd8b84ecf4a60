/*
 * Reads a version that JSON may store as a string, an integer or a floating-point number into a
 * System.Version, and writes the version back as its string form.
 */
using System;
using Newtonsoft.Json;

namespace EditorDotNet.Utils.JsonConverters
{
    class FloatTolerantVersionConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string) || objectType == typeof(double) || objectType == typeof(int);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue,
            JsonSerializer serializer)
        {
            // The existing value is the fallback, returned unchanged when parsing throws or the
            // token is none of the three handled types.
            var version = (Version)existingValue;

            try
            {
                // A null token makes GetType throw, which the catch absorbs, so existingValue is
                // returned.
                if (reader.Value.GetType() == typeof(string))
                {
                    version = Version.Parse((string)reader.Value);
                }
                else if (reader.Value is long || reader.Value is int)
                {
                    // Json.NET reports JSON integers as long, so 3 becomes version 3.0.
                    version = new Version(Convert.ToInt32(reader.Value), 0);
                }
                else if (reader.Value.GetType() == typeof(double))
                {
                    // The integer part becomes the major and the first decimal digit the minor, so
                    // 3.7 gives round(0.7 * 10) = 7 and version 3.7; 1.10 and 1.1 are the same
                    // double and both give 1.1.
                    version = new Version((int)((double)reader.Value), (int)Math.Round((((double)reader.Value) % 1.0) * 10));
                }
            }
            catch (Exception) { }

            return version;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Writes Version.ToString, such as "3.7", so reading it back takes the string branch.
            writer.WriteValue(value.ToString());
        }

    }
}
