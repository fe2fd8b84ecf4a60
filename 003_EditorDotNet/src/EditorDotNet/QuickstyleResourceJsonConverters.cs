using System;
using Newtonsoft.Json;
using TechSmith.DependencyInjection;

namespace EditorDotNet
{
    public class CalloutShapeJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Each call resolves the theme service from the container, so it must be registered
            // before any serialization.
            var themeService = Dependency.DependencyContainer.Resolve<IThemeManagerController>();

            // The fallback is computed first and kept when the cast or lookup below throws, e.g.
            // for a value that is not a CalloutShape.
            var s = themeService.CrossPlatCalloutShapeStringFromDotNetInterop(CalloutShape.CTBalloon1);

            // We want to catch and not write invalid values rather than upsetting json by making it crash.
            try
            {
                s = themeService.CrossPlatCalloutShapeStringFromDotNetInterop((CalloutShape)value);
            }
            catch (Exception) { }

            
            writer.WriteValue(s);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var themeService = Dependency.DependencyContainer.Resolve<IThemeManagerController>();

            string value;

            // We want to catch crappy json but also not let our song and dance with converters crash everything,
            // even if this data is very corrupt. 
            try
            {                
                // A non-string token such as a number makes the cast throw and yields the default.
                // A null token passes through as null to the service.
                value = (string)reader.Value;
            }
            catch (Exception)
            {
                return CalloutShape.CTBalloon1;
            }

            return themeService.DotDetInteropCalloutShapeEnumFromString(value);
        }

        /// <summary>
        /// Only consulted when the converter comes from the serializer's converter list; a
        /// converter applied by attribute is used without this check.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }
    }

    public class CalloutTailStyleJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var themeService = Dependency.DependencyContainer.Resolve<IThemeManagerController>();

            // Same scheme as CalloutShapeJsonConverter, with None as the fallback.
            var s = themeService.CrossPlatCalloutTailStyleStringFromDotNetInterop(CalloutTailStyle.None);

            // We want to catch and not write invalid values rather than upsetting json by making it crash.
            try
            {
                s = themeService.CrossPlatCalloutTailStyleStringFromDotNetInterop((CalloutTailStyle)value);
            }
            catch (Exception) { }

            
            writer.WriteValue(s);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var themeService = Dependency.DependencyContainer.Resolve<IThemeManagerController>();

            string value;

            // We want to catch crappy json but also not let our song and dance with converters crash everything,
            // even if this data is very corrupt. 
            try
            {
                value = (string)reader.Value;
            }
            catch (Exception)
            {
                return CalloutTailStyle.None;
            }

            return themeService.DotNetInteropCalloutTailStyleEnumFromString(value);
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }
    }

    public class DashTypeJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var themeService = Dependency.DependencyContainer.Resolve<IThemeManagerController>();

            // We want to catch and not write invalid values rather than upsetting json by making it crash.
            try
            {
                // Unlike the callout converters, the fallback string is only looked up after the
                // first conversion throws.
                var s = themeService.CrossPlatDashTypeStringFromDotNetInterop((DashType)value);
                writer.WriteValue(s);
            }
            catch (Exception)
            {
                writer.WriteValue(themeService.CrossPlatDashTypeStringFromDotNetInterop(DashType.Solid));
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var themeService = Dependency.DependencyContainer.Resolve<IThemeManagerController>();

            string value;

            // We want to catch crappy json but also not let our song and dance with converters crash everything,
            // even if this data is very corrupt. 
            try
            {
                value = (string)reader.Value;
            }
            catch (Exception)
            {
                // Non-string tokens fall back to Solid, the same value written for unknown values.
                return DashType.Solid;
            }

            return themeService.DotNetInteropDashTypeEnumFromString(value);
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }
    }

    /// <summary>
    /// Accepts whole or fractional JSON numbers and always returns an int.
    /// </summary>
    public class DoubleTolerantIntJsonConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(int) || objectType == typeof(long) || objectType == typeof(double);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            try
            {
                if (reader.Value is int)
                {
                    int readInt = (int)reader.Value;
                    return readInt;
                }
                else if (reader.Value is long)
                {
                    long readLong = (long)reader.Value;
                    // The cast is unchecked, so only the low 32 bits survive for values outside
                    // the int range.
                    return (int)readLong;
                }
                else
                {
                    // Math.Round uses banker's rounding: 2.5 becomes 2 and 3.5 becomes 4. A null
                    // or string token throws here and yields 0.
                    return (int)Math.Round((double)reader.Value);
                }
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            try
            {
                // The value is written as given; only a write that throws falls back to 0.
                writer?.WriteValue(value);
            }
            catch (Exception)
            {
                writer?.WriteValue(0);
            }
        }
    }

    public class HorizontalAlignJsonConverter : JsonConverter
    {

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var themeService = Dependency.DependencyContainer.Resolve<IThemeManagerController>();

                // We want to catch and not write invalid values rather than upsetting json by making it crash.
                try
                {
                    var s = themeService.CrossPlatHorizontalAlignStringFromDotNetInterop((ToolTextHAlign)value);
                    writer.WriteValue(s);
                }
                catch (Exception)
                {
                    // Falls back to the centered alignment string when the cast or lookup fails.
                    writer.WriteValue(themeService.CrossPlatHorizontalAlignStringFromDotNetInterop(ToolTextHAlign.HAlignCenter));
                }


        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var themeService = Dependency.DependencyContainer.Resolve<IThemeManagerController>();

            string value;

            // We want to catch crappy json but also not let our song and dance with converters crash everything,
            // even if this data is very corrupt. 
            try
            {
                value = (string)reader.Value;
            }
            catch (Exception)
            {
                return ToolTextHAlign.HAlignCenter;
            }

            return themeService.DotNetInteropHorizontalAlignEnumFromString(value);
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }
    }

    public class LineCapJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var themeService = Dependency.DependencyContainer.Resolve<IThemeManagerController>();

            // We want to catch and not write invalid values rather than upsetting json by making it crash.
            try
            {
                var s = themeService.CrossPlatLineCapStringFromDotNetInterop((LineCap)value);
                writer.WriteValue(s);
            }
            catch (Exception)
            {
                writer.WriteValue(themeService.CrossPlatLineCapStringFromDotNetInterop(LineCap.Round));
            }
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var themeService = Dependency.DependencyContainer.Resolve<IThemeManagerController>();

            string value;

            // We want to catch crappy json but also not let our song and dance with converters crash everything,
            // even if this data is very corrupt. 
            try
            {
                value = (string)reader.Value;
            }
            catch (Exception)
            {
                // Non-string tokens read back as ArrowAnchor, while WriteJson falls back to Round.
                return LineCap.ArrowAnchor;
            }

            return themeService.DotNetInteropLineCapEnumFromString(value);
        }

        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(string);
        }

    }
}
