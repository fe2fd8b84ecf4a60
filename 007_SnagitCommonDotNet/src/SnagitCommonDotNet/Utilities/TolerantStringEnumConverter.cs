using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Writes an enum as its name and reads it by name or number; a value it does not know (e.g. written by a newer
    /// version) reads as the fallback given to the converter (<c>[JsonConverter(typeof(TolerantStringEnumConverter), Fallback)]</c>),
    /// or the enum's default when none is given.
    /// </summary>
    public class TolerantStringEnumConverter : StringEnumConverter
    {
        private readonly object _fallback;

        public TolerantStringEnumConverter()
        {
        }

        public TolerantStringEnumConverter(object fallback)
        {
            _fallback = fallback;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            try
            {
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }
            catch (JsonSerializationException)
            {
                var enumType = Nullable.GetUnderlyingType(objectType) ?? objectType;
                return _fallback != null && _fallback.GetType() == enumType ? _fallback : Activator.CreateInstance(enumType);
            }
        }
    }
}
