/*
 * Writes and reads StepSequenceType values as cross-platform strings through the theme manager
 * controller, resolved from the dependency container on each call. A value that cannot be
 * converted is written as the STNumeric string. A token whose value is not a string is read as
 * STNumeric, and every other token value is handed to the controller.
 */
namespace EditorDotNet
{
    using System;
    using Newtonsoft.Json;
    using TechSmith.DependencyInjection;

    public class StepSequenceTypeJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var themeManagerController = Dependency.DependencyContainer.Resolve<IThemeManagerController>();
            try
            {
                // A null or non-StepSequenceType value fails the unboxing, and the exception lands
                // in the catch below.
                var stepSequenceTypeString = themeManagerController.CrossPlatStepSequenceTypeStringFromDotNetInterop((StepSequenceType) value);
                writer.WriteValue(stepSequenceTypeString);
            }
            catch (Exception)
            {
                // This fallback conversion runs inside the catch, so an exception it throws is not
                // caught by WriteJson.
                writer.WriteValue(themeManagerController.CrossPlatStepSequenceTypeStringFromDotNetInterop(StepSequenceType.STNumeric));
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

            string stepSequenceTypeString;
            try
            {
                // A number token fails this cast and returns STNumeric; a null token becomes null
                // and is passed on.
                stepSequenceTypeString = (string) reader.Value;
            }
            catch (Exception)
            {
                return StepSequenceType.STNumeric;
            }

            // Outside the try, so unknown strings are mapped, or rejected, by the controller.
            return themeManagerController.DotNetInteropStepSequenceTypeEnumFromString(stepSequenceTypeString);
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }
    }
}
