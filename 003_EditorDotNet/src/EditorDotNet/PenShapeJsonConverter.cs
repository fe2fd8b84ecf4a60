/*
 * Writes and reads PenShape values as cross-platform strings supplied by the theme manager
 * controller, which is resolved from the dependency container on every call. Writing falls back to
 * the PenRound string when the value cannot be converted. Reading falls back to PenRound only when
 * the token is not a string.
 */
namespace EditorDotNet
{
    using System;
    using Newtonsoft.Json;
    using TechSmith.DependencyInjection;

    public class PenShapeJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var themeManagerController = Dependency.DependencyContainer.Resolve<IThemeManagerController>();

            // Computed before the try, so the round string is still written if the cast or
            // conversion of value throws.
            var penShapeString = themeManagerController.CrossPlatPenShapeStringFromDotNetInterop(PenShape.PenRound);
            try
            {
                penShapeString = themeManagerController.CrossPlatPenShapeStringFromDotNetInterop((PenShape) value);
            }
            catch (Exception)
            {
                // Nop. Defaulting to "round"...
            }

            writer.WriteValue(penShapeString);
        }

        public override object ReadJson(
            JsonReader reader,
            Type objectType,
            object existingValue,
            JsonSerializer serializer)
        {
            var themeManagerController = Dependency.DependencyContainer.Resolve<IThemeManagerController>();

            string penShapeString;
            try
            {
                // A number token throws InvalidCastException here; a null token casts to null and
                // is passed on to the controller.
                penShapeString = (string) reader.Value;
            }
            catch (Exception)
            {
                return PenShape.PenRound;
            }

            // This call is outside the try, so the controller decides how null or unknown strings
            // map.
            return themeManagerController.DotNetInteropPenShapeEnumFromString(penShapeString);
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }
    }
}
