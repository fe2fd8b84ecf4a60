using EditorDotNet.CombineImages.ViewModels;
using EditorDotNet.Utils;

namespace EditorDotNet.CombineImages
{
    /// <summary>
    /// Manages the process of loading .snagt files for the template gallery.
    /// </summary>
    class TemplateDetailManager
    {
        public TemplateDetailManager()
        {
        }

        /// <summary>
        /// The result is passed on exactly as JsonUtils returns it, with no checks added here.
        /// </summary>
        public TemplateDetailVm LoadFromJsonText(string jsonText)
        {
            var model = JsonUtils<TemplateDetailVm>.Deserialize(jsonText);
            return model;
        }
    }
}
