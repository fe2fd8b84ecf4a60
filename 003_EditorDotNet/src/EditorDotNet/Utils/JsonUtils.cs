/*
 * Generic helpers that turn T into indented JSON and back, and read or write that JSON through an
 * IFileAccessor. Failures come back as an empty string, null or default(T) instead of exceptions.
 * Both directions share ObjectIsValid, which by default rejects only null, and DeserializeFromFile
 * chains LoadJsonFromFile into Deserialize.
 */
using System;
using Newtonsoft.Json;
using SnagitCommonDotNet.Utilities.Wrappers;

namespace EditorDotNet.Utils
{
    public static class JsonUtils<T>
    {
        public static string Serialize(T objectToSerialize)
        {
            return Serialize(objectToSerialize, ObjectIsValid);
        }

        public static string Serialize(T objectToSerialize, Func<T, bool> objectIsValid)
        {
            // A null validator fails this test, so Serialize then returns an empty string, whereas
            // Deserialize with a null validator skips the check.
            if ((objectIsValid != null) && objectIsValid(objectToSerialize))
            {
                return JsonConvert.SerializeObject(objectToSerialize, Formatting.Indented);
            }
            return string.Empty;
        }


        public static T Deserialize(string objectToDeserializeJson)
        {
            return Deserialize(objectToDeserializeJson, ObjectIsValid);
        }

        public static T Deserialize(string objectToDeserializeJson, Func<T, bool> objectIsValid)
        {
            if (string.IsNullOrWhiteSpace(objectToDeserializeJson))
            {
                return default(T);
            }

            T deserialized;
            try
            {
                deserialized = JsonConvert.DeserializeObject<T>(objectToDeserializeJson);
                // A rejected object is turned into an exception, so the catch below folds it into
                // the same default(T) result as malformed JSON.
                if ((objectIsValid != null) && !objectIsValid(deserialized))
                {
                    throw new JsonSerializationException(" Object deserialization failed ");
                }
            }
            catch (Exception)
            {
                return default(T);
            }
            return deserialized;
        }

        public static void SaveJsonToFile(string jsonFile, string filePath, IFileAccessor fileAccessor)
        {
            // Empty JSON text, an empty path or a null accessor means nothing is written; a write
            // refused with UnauthorizedAccessException also returns without telling the caller.
            if (string.IsNullOrEmpty(jsonFile) || string.IsNullOrEmpty(filePath) || (fileAccessor == null))
            {
                return;
            }

            try
            {
                fileAccessor.WriteAllText(filePath, jsonFile);
            }
            catch (UnauthorizedAccessException )
            {
                
            }
        }

        public static string LoadJsonFromFile(string filePath, IFileAccessor fileAccessor)
        {
            if (string.IsNullOrEmpty(filePath) || (fileAccessor == null) || !fileAccessor.Exists(filePath))
            {
                return null;
            }

            try
            {
                return fileAccessor.ReadAllText(filePath);
            }
            catch (UnauthorizedAccessException )
            {
            }
            return null;

        }

        public static T DeserializeFromFile(string filePath, IFileAccessor fileAccessor)
        {
            // A missing or unreadable file yields null from LoadJsonFromFile, which Deserialize
            // maps to default(T).
            return Deserialize(LoadJsonFromFile(filePath, fileAccessor));
        }



        private static bool ObjectIsValid(T obj)
        {
            return obj != null;
        }
    }
}
