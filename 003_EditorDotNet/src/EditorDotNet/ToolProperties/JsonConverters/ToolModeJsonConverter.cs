using Newtonsoft.Json;
using System;
using ToolsManager;
using static TechSmith.DependencyInjection.Dependency;
using TechSmith.WPF.PerceptiveCommon.Models.Common;

namespace EditorDotNet.ToolProperties.JsonConverters
{
    public class ToolModeJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, Object value, JsonSerializer serializer)
        {
            // the incoming value is a global::ToolsManager.ToolMode enum
            // we need to convert it to a string to write it to D4J and persist it
            IToolsManagerController toolsManagerController = DependencyContainer.Resolve<IToolsManagerController>();

            // If the host cannot map the mode, Arrow is written instead, so saving never fails on
            // a tool mode.
            try
            {
                string cppToolMode = toolsManagerController.CrossPlatToolModeStringFromDotNetInterop((global::ToolsManager.ToolMode)value);
                writer.WriteValue(cppToolMode);
            }
            catch(Exception e)
            {
                // this is possible if .NET manager doesn't think a tool is currently available because if the user isn't an advanced user.
                // so we'll attempt to convert the tool failing back to the arrow tool in this scenario.
                writer.WriteValue(toolsManagerController.CrossPlatToolModeStringFromDotNetInterop(global::ToolsManager.ToolMode.Arrow));
            }
        }

        public override Object ReadJson(JsonReader reader, Type objectType, Object existingValue, JsonSerializer serializer)
        {
            IToolsManagerController toolsManagerController = DependencyContainer.Resolve<IToolsManagerController>();

            // .proj files stores a string containing the ToolMode name
            // we need to convert it to a global::ToolsManager.ToolMode enum to use it
            string toolMode;
            // A token that is not a string fails the cast and reads back as Arrow.
            try
            {
                // value is stored in the proj file as a TechSmith.WPF.PerceptiveCommon.Models.Common.ToolMode
                // string representation of the enum (DotNetInteropTools.cs - typeof<ToolsManager_ToolMode>)
                toolMode = (string)reader.Value;
            }
            catch(Exception e)
            {
                return global::ToolsManager.ToolMode.Arrow;
            }
            return toolsManagerController.DotNetInteropToolModeEnumFromString(toolMode);
        }

        /// <summary>
        /// Claims every type, but WriteJson casts the value to ToolMode, so attach this converter
        /// only to ToolMode members.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return true;
        }
    }
}
