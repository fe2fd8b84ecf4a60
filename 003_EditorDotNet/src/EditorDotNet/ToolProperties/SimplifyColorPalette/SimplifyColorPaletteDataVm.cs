/*
 * Serves as both a bindable palette model and a Newtonsoft opt-in JSON object. Only Id, Name and
 * PaletteColors carry JsonProperty, so Type is never written to disk. Callers therefore assign
 * Type after loading.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using Newtonsoft.Json;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.ToolProperties.SimplifyColorPalette
{
    [JsonObject(MemberSerialization.OptIn)]
    public class SimplifyColorPaletteDataVm : ViewModelBase
    {
        public SimplifyColorPaletteDataVm(string name, SimplifyPaletteType type, List<Color> colors)
        {
            // Backing fields are set directly, so no change notifications fire during
            // construction.
            _name = name;
            _type = type;
            PaletteColors = colors;
            // Each construction gets a fresh Guid; the manager uses this Id as the palette's file
            // name.
            Id = Guid.NewGuid();
        }
        
        [JsonProperty]
        public Guid Id { get; set; }

        private string _name;
        [JsonProperty]
        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        /// <summary>
        /// Type is not JSON-marked; loaded palettes keep whatever value construction gave them
        /// until the loader overrides it.
        /// </summary>
        private SimplifyPaletteType _type;
        public SimplifyPaletteType Type
        {
            get { return _type; }
            set { SetProperty(ref _type, value); }
        }

        private List<Color> _paletteColors;
        [JsonProperty]
        public List<Color> PaletteColors
        {
            get { return _paletteColors; }
            set { SetProperty(ref _paletteColors, value); }
        }
    }
}
