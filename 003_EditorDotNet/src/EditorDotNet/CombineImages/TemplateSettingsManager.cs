/*
 * Saves and loads combine-images layout parameters through an injected serializer, always using
 * the same JSON file name so that saving and loading meet.
 */
using SnagitCommonDotNet.Utilities;

namespace EditorDotNet.CombineImages
{
    internal class TemplateSettingsManager
    {
        private const string JsonFile = "CombineDialogProperties.json";
        private readonly ISettingsSerializer<CombineImagesLayoutParameters> _serializer;

        public TemplateSettingsManager(ISettingsSerializer<CombineImagesLayoutParameters> serializer)
        {
            _serializer = serializer;
        }

        public void Serialize(CombineImagesLayoutParameters settings)
        {
            _serializer.Serialize(JsonFile, settings);
        }

        public IGlobalTemplateSettings Deserialize()
        {
            var t = _serializer.MigrateAndDeserialize(JsonFile);
            // If the read yields null, the settings registered in the dependency container are
            // returned instead; with no container set, the result is null.
            return t ?? TechSmith.DependencyInjection.Dependency.DependencyContainer?.Resolve<IGlobalTemplateSettings>();
        }
    }
}
