/*
 * Writes and reads ShapeShape values as cross-platform strings, delegating both directions to the
 * theme manager controller resolved from the dependency container on each call. When the value
 * cannot be converted, writing falls back to the Rectangle string. Reading returns Rectangle only
 * when the token's value is not a string.
 */
namespace EditorDotNet
{
    using System;
    using Newtonsoft.Json;
    using TechSmith.DependencyInjection;

    public class ShapeShapeJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var themeManagerController = Dependency.DependencyContainer.Resolve<IThemeManagerController>();

            // The default is set before the try, so a failed cast or conversion of value still
            // writes the rectangle string.
            var shapeShapeString = themeManagerController.CrossPlatShapeShapeStringFromDotNetInterop(ShapeShape.Rectangle);
            try
            {
                shapeShapeString = themeManagerController.CrossPlatShapeShapeStringFromDotNetInterop((ShapeShape) value);
            }
            catch (Exception)
            {
                // Nop. Defaulting to "rectangle"...
            }

            writer.WriteValue(shapeShapeString);
        }

        public override object ReadJson(
            JsonReader reader,
            Type objectType,
            object existingValue,
            JsonSerializer serializer)
        {
            var themeManagerController = Dependency.DependencyContainer.Resolve<IThemeManagerController>();

            string shapeShapeString;
            try
            {
                // A non-string token such as a number throws InvalidCastException; a null token
                // casts to null and goes on.
                shapeShapeString = (string) reader.Value;
            }
            catch (Exception)
            {
                return ShapeShape.Rectangle;
            }

            // This call is outside the try, so null or unrecognised strings are handled by the
            // controller alone.
            return themeManagerController.DotDetInteropShapeShapeEnumFromString(shapeShapeString);
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }
    }
}
