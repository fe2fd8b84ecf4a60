/*
 * Reads localized strings from JSON objects that map a language key to text, keeping only the
 * entry for the language given to the converter. StampPackageInfo and StampPackageItem hold stamp
 * package data, and their category and keywords fields are StampTranslation values that this
 * converter fills when registered with the serializer. Writing is not supported.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace EditorDotNet.Stamps
{
    public class StampTranslationConverter : JsonConverter
    {
        private readonly string _language;

        public StampTranslationConverter(string language)
        {
            _language = language;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new System.NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // The reader must sit on the object's opening brace, or a JsonException is thrown.
            if (reader.TokenType != JsonToken.StartObject)
            {
                throw new JsonException();
            }

            string translation = null;
            while (reader.Read())
            {
                if (reader.TokenType == JsonToken.EndObject)
                {
                    // When the object holds no entry for the language, the result is null rather
                    // than an empty translation.
                    if (translation == null)
                    {
                        return null;
                    }
                    return new StampTranslation
                    {
                        Translation = translation
                    };
                }

                // Each step expects a property name and then a string value; with language "de",
                // {"en":"Arrow","de":"Pfeil"} yields "Pfeil", and other entries are read and
                // dropped.
                if ( reader.TokenType != JsonToken.PropertyName 
                    && reader.ValueType != typeof(string) )
                {
                    throw new JsonException();
                }

                var valueProperty = (string)reader.Value;
                
                if (reader.Read())
                {
                    if ( reader.TokenType != JsonToken.String
                       && reader.ValueType != typeof(string) )
                    {
                        throw new JsonException();
                    }
                    
                    // When the language key appears more than once, the last value wins.
                    if (valueProperty == _language)
                    {
                        translation = (string)reader.Value;
                    }
                }
            }
            // Input that ends before the closing brace also gives null.
            return null;
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(StampTranslation);
        }
    }

    public class StampTranslation
    {
        public string Translation;
    }

    public class StampPackageItem
    {
        public string Filename;
        public StampTranslation Keywords;
    }

    public class StampPackageInfo
    {
        public string Directory;
        public string Version;
        public string PackageId;
        public string AssetCategory;
        public StampTranslation Category;
        public List<StampPackageItem> Stamps;
    }
}
