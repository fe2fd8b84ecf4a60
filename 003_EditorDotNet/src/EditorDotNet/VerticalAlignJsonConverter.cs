/*
 * Writes and reads ToolTextVAlign values as cross-platform strings through the theme manager
 * controller, resolved from the dependency container on every call. A value that fails to convert
 * is written as the VAlignCenter string. A token whose value is not a string reads as
 * VAlignCenter, and other strings are mapped by the controller.
 */
namespace EditorDotNet
{
    using System;
    using Newtonsoft.Json;
    using TechSmith.DependencyInjection;

    public class VerticalAlignJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var themeManagerController = Dependency.DependencyContainer.Resolve<IThemeManagerController>();
            try
            {
                // A null or non-ToolTextVAlign value fails the unboxing and falls through to the
                // catch.
                var vAlignString = themeManagerController.CrossPlatVerticalAlignStringFromDotNetInterop((ToolTextVAlign) value);
                writer.WriteValue(vAlignString);
            }
            catch (Exception)
            {
                // This fallback runs inside the catch, so an exception it throws is not caught
                // here.
                writer.WriteValue(themeManagerController.CrossPlatVerticalAlignStringFromDotNetInterop(ToolTextVAlign.VAlignCenter));
                return;
            }
        }

        public override object ReadJson(
            JsonReader reader,
            Type objectType,
            object existingValue,
            JsonSerializer serializer)
        {
            var themeManagerController = Dependency.DependencyContainer.Resolve<IThemeManagerController>();

            string vAlignString;
            try
            {
                // A numeric token throws InvalidCastException and returns VAlignCenter; a null
                // token casts to null and goes on.
                vAlignString = (string) reader.Value;
            }
            catch (Exception)
            {
                return ToolTextVAlign.VAlignCenter;
            }

            // Outside the try, so the controller alone decides the result for null or unrecognised
            // strings.
            return themeManagerController.DotNetInteropVerticalAlignEnumFromString(vAlignString);
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }
    }
}
