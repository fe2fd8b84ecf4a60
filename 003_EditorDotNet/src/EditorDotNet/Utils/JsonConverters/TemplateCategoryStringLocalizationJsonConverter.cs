/*
 * Turns fixed English template category keys read from JSON into localized display strings from
 * the Resources class; the mapping runs only when reading.
 */
using System;
using Newtonsoft.Json;
using SnagitCommonDotNetRes;

namespace EditorDotNet.Utils.JsonConverters
{
    public class TemplateCategoryStringLocalizationJsonConverter : JsonConverter
    {
        /// <summary>
        /// Matches the string type itself, so wherever this converter is registered, every string
        /// value passes through ReadJson.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var value = (string) reader.Value;

            if (value == null)
            {
                return null;
            }

            // Matching is exact and case-sensitive: "Frames" becomes the localized frames label,
            // while "frames" or an unknown key such as "Custom" falls through to the default case
            // and is returned unchanged.
            switch (value)
            {
                case "All":
                    return Resources.CombineImageTemplateDialogCategoryAll;
                case "Comparison":
                    return Resources.CombineImageTemplateDialogCategoryComparison;
                case "Frames":
                    return Resources.CombineImageTemplateDialogCategoryFrames;
                case "Fun":
                    return Resources.CombineImageTemplateDialogCategoryFun;
                case "Multipurpose":
                    return Resources.CombineImageTemplateDialogCategoryMultiPurpose;
                case "Reference":
                    return Resources.CombineImageTemplateDialogCategoryReference;
                case "Steps":
                    return Resources.CombineImageTemplateDialogCategorySteps;
                case "Timeline":
                    return Resources.CombineImageTemplateDialogCategoryTimeline;
                default:
                    return value;
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
        }
    }
}
