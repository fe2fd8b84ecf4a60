using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SnagitCommonDotNet.Utilities
{
    /// <summary>
    /// Reads and writes an enum as its name, and reads a name or number it does not know (a newer or older file) as
    /// the default value given to the attribute, e.g. <c>[JsonConverter(typeof(TolerantStringEnumConverter), X.Fallback)]</c>.
    /// </summary>
    public sealed class TolerantStringEnumConverter : StringEnumConverter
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
                var value = base.ReadJson(reader, objectType, existingValue, serializer);
                var enumType = Nullable.GetUnderlyingType(objectType) ?? objectType;
                if (value == null || Enum.IsDefined(enumType, value))
                {
                    return value;
                }
            }
            catch (JsonSerializationException)
            {
            }

            var type = Nullable.GetUnderlyingType(objectType) ?? objectType;
            return _fallback ?? Activator.CreateInstance(type);
        }
    }
}
