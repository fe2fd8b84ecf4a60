/*
 * Writes and reads StepStyle values as cross-platform strings using the theme manager controller,
 * resolved from the dependency container on each call. Writing falls back to the NSCircle string
 * if the value cannot be converted. Reading falls back to NSCircle only when the token's value is
 * not a string.
 */
namespace EditorDotNet
{
    using System;
    using Newtonsoft.Json;
    using TechSmith.DependencyInjection;

    public class StepStyleJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var themeManagerController = Dependency.DependencyContainer.Resolve<IThemeManagerController>();
            try
            {
                // Unboxing a null or non-StepStyle value throws here, sending control to the
                // catch.
                var stepStyleString = themeManagerController.CrossPlatStepStyleStringFromDotNetInterop((StepStyle) value);
                writer.WriteValue(stepStyleString);
            }
            catch (Exception)
            {
                // The fallback conversion sits inside the catch, so an exception from it
                // propagates out of WriteJson.
                writer.WriteValue(themeManagerController.CrossPlatStepStyleStringFromDotNetInterop(StepStyle.NSCircle));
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

            string stepShapeString;
            try
            {
                // A numeric token throws InvalidCastException and yields NSCircle; a null token
                // casts to null.
                stepShapeString = (string) reader.Value;
            }
            catch (Exception)
            {
                return StepStyle.NSCircle;
            }

            // Not guarded by the try, so null or unknown strings are handled entirely by the
            // controller.
            return themeManagerController.DotNetInteropStepStyleEnumFromString(stepShapeString);
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }
    }
}
