using ToolsManager;
using WPFCommonViewModel.ViewModel;
using Newtonsoft.Json;

namespace EditorDotNet.CombineImages.ViewModels
{
    /// <summary>
    /// Represents a template section graphic with view model capabilities, maintaining its tool mode.
    /// </summary>
    public class TemplateSectionGraphicVm : ViewModelBase
    {
        /// <summary>
        /// Read from the JSON key "ToolMode". When the key is absent, the field keeps the enum's
        /// default value.
        /// </summary>
        private ToolMode _toolMode;

        /// <summary>
        /// Gets or sets the current tool mode.
        /// </summary>
        [JsonProperty("ToolMode")]
        public ToolMode ToolMode
        {
            get => _toolMode;
            set => SetProperty(ref _toolMode, value);
        }
    }
}
