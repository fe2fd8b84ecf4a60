/*
 * Converts LineType values to and from the JSON strings "Single" and "Bezier" using two fixed
 * lookup tables filled in the constructor, one for each direction. A value or token that does not
 * map falls back to LineType.Single, so serialization goes on instead of failing.
 */
namespace EditorDotNet
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    public class LineTypeJsonConverter : JsonConverter
    {
        /// <summary>
        /// Lookup used by ReadJson; keys are compared case-sensitively, so "bezier" is not found
        /// and reads back as Single.
        /// </summary>
        private readonly Dictionary<string, LineType> _nameToLineTypeDictionary = new Dictionary<string, LineType>();
        private readonly Dictionary<LineType, string> _lineTypeToNameDictionary = new Dictionary<LineType, string>();

        public LineTypeJsonConverter()
        {
            _nameToLineTypeDictionary.Add("Single", LineType.Single);
            _nameToLineTypeDictionary.Add("Bezier", LineType.Bezier);
            _lineTypeToNameDictionary.Add(LineType.Single, "Single");
            _lineTypeToNameDictionary.Add(LineType.Bezier, "Bezier");
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            try
            {
                // A null or non-LineType value fails the unboxing, and an enum value with no entry
                // throws KeyNotFoundException; either way the catch writes "Single".
                var lineTypeString = _lineTypeToNameDictionary[(LineType) value];
                writer.WriteValue(lineTypeString);
            }
            catch (Exception)
            {
                writer.WriteValue(_lineTypeToNameDictionary[LineType.Single]);
                return;
            }
        }

        public override object ReadJson(
            JsonReader reader,
            Type objectType,
            object existingValue,
            JsonSerializer serializer)
        {
            LineType lineType;
            try
            {
                // A numeric token such as 1 fails this cast, and a null token reaches the lookup
                // as a null key; both throw and yield LineType.Single.
                var lineTypeString = (string)reader.Value;
                lineType = _nameToLineTypeDictionary[lineTypeString];
            }
            catch (Exception)
            {
                return LineType.Single;
            }

            return lineType;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }
    }
}
