using EditorDotNet.Utils.JsonConverters;
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EditorDotNet.CombineImages.ViewModels
{
    /// <summary>
    /// ViewModel representing a template's details, including sections, extending TemplateVm
    /// </summary>
    public class TemplateDetailVm : TemplateVm
    {
        private List<TemplateSectionVm> _sections;

        /// <summary>
        /// Gets or sets the collection of sections within the template
        /// </summary>
        [JsonProperty("Sections")]
        public List<TemplateSectionVm> Sections
        {
            get => _sections;
            // Stays null when the JSON has no Sections entry. AddSectionPopup then shows an empty
            // list with no placeholders.
            set => SetProperty(ref _sections, value);
        }
    }
}
