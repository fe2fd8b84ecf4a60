/*
 * Holds one tool theme's data (name, colors, font, drop shadow and the quick styles built from
 * them) as a bindable view model that is also saved as JSON. Serialization is opt-in, so only
 * members marked JsonProperty are written or read. Just before serializing, the platform and
 * version are stamped with fixed values, so every export looks like a current Windows theme.
 * DeepCopyThemeDataVm produces an editable copy with its own lists. IsValid decides whether a
 * loaded or edited theme has enough data to use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Windows.Media;
using EditorDotNet.Fonts;
using EditorDotNet.Utils.JsonConverters;
using Newtonsoft.Json;
using SnagitCommonDotNet.ToolThemes;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.ToolThemes
{
    [JsonObject(MemberSerialization.OptIn), DebuggerDisplay("Name: {Name}")]
    public class ToolThemeDataVm : ViewModelBase, IMinimalToolThemeData
    {
        /// <summary>
        /// Stamped onto every theme as it is serialized, so saved themes carry this version rather
        /// than the one they were read with.
        /// </summary>
        internal static readonly Version CurrentVersion = new Version(5, 0);
        public const string WindowsPlatform = "win";
        public const string MacPlatform = "mac";

        public enum SampleSet
        {
            Color,
            Font
        }

        [JsonProperty, JsonConverter(typeof(FloatTolerantVersionConverter))]
        public Version Version { get; set; } = CurrentVersion;
        
        [JsonProperty]
        public string Name { get => _name; set => SetProperty(ref _name, value); }

        [JsonProperty]
        public Guid Id { get; set; }

        [JsonProperty]
        public List<PaintPropertiesVm> QuickStyles { get => _quickStyles; set => SetProperty(ref _quickStyles, value); }

        [JsonProperty]
        public List<Color> ThemeColors { get => _themeColors; set => SetProperty(ref _themeColors, value); }

        [JsonProperty]
        public bool? DropShadow { get => _dropShadow; set => SetProperty(ref _dropShadow, value); }

        [JsonProperty]
        public string FontFamily { get => _fontFamily; set => SetProperty(ref _fontFamily, value); }

        [JsonProperty]
        public FontStyle.EmphasisType FontEmphasis { get => _fontEmphasis; set => SetProperty(ref _fontEmphasis, value); }

        [JsonProperty]
        public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }

        /// <summary>
        /// Has no JsonProperty, so with opt-in serialization this UI state is never written to or
        /// read from JSON.
        /// </summary>
        public bool IsOptionsOpen { get => _isOptionsOpen; set => SetProperty(ref _isOptionsOpen, value); }

        [JsonProperty]
        public bool IsDefault { get => _isDefault; set => SetProperty(ref _isDefault, value); }

        [JsonProperty]
        public string ExportedFromPlatform { get => _exportedFromPlatform; set => SetProperty(ref _exportedFromPlatform, value); }

        private string _name;
        private string _fontFamily = "Arial";
        private List<PaintPropertiesVm> _quickStyles;
        private List<Color> _themeColors;
        private FontStyle.EmphasisType _fontEmphasis = FontStyle.EmphasisType.Regular;
        private bool? _dropShadow;
        private bool _isChecked = false;
        private bool _isOptionsOpen = false;
        private bool _isDefault = false;
        private string _exportedFromPlatform = WindowsPlatform;
        
        /// <summary>
        /// Each parameterless construction gets a fresh Guid; a JSON document that holds an Id
        /// replaces it during deserialization.
        /// </summary>
        public ToolThemeDataVm()
        {
            Id = Guid.NewGuid();
        }

        public ToolThemeDataVm(Guid id)
        {
            Id = id;
        }

        public ToolThemeDataVm DeepCopyThemeDataVm()
        {
            // MemberwiseClone copies every field, including Id, so the copy keeps the original's
            // identity; only the two lists are replaced below, and the PaintPropertiesVm items in
            // the new list are the same instances as in the original.
            var deepCopy = (ToolThemeDataVm)MemberwiseClone();

            if (ThemeColors != null)
            {
                deepCopy.ThemeColors = new List<Color>();
                deepCopy.ThemeColors.AddRange(ThemeColors);
            }

            if (QuickStyles != null)
            {
                deepCopy.QuickStyles = new List<PaintPropertiesVm>();
                deepCopy.QuickStyles.AddRange(QuickStyles);
            }

            return deepCopy;
        }

        [OnSerializing]
        private void OnSerializing(StreamingContext context)
        {
            // Runs before serialization, so exported JSON always carries the Windows platform and
            // the current version, whatever values were read in.
            ExportedFromPlatform = WindowsPlatform;
            Version = CurrentVersion;
        }

        public bool IsValid()
        {
            // A theme named "Blue" with QuickStyles set and IsDefault true is valid even with null
            // ThemeColors; a non-default theme also needs ThemeColors.
            return QuickStyles != null && !string.IsNullOrEmpty(Name) && (IsDefault || ThemeColors != null);
        }

    }
}
