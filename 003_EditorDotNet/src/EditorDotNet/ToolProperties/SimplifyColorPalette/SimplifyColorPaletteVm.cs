/*
 * Keeps the ordered list of color palettes along with the state behind the save-palette and
 * delete-palette dialogs. AddColorPalette and RemoveColorPalette keep this order: the factory
 * palette, then an empty-named user-generated placeholder, then the custom palette, then
 * user-generated palettes sorted by name. The filtered UserGeneratedColorPalettes view leaves the
 * placeholder out. Computed properties such as PaletteNameIsValid and PaletteCanBeDeleted have no
 * backing field, so the setters of the values they read raise their change notifications by hand.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using SnagitCommonDotNetRes;
using WPFCommonViewModel.ViewModel;
using Identity.Extensions;


namespace EditorDotNet.ToolProperties.SimplifyColorPalette
{
    public class SimplifyColorPaletteVm : ViewModelBase
    {
        #region Services and Interaction Requests
        public ICommand ColorPaletteSelectedCommand { get; set; }
        public ICommand SaveColorPaletteCommand { get; set; }
        public ICommand DeleteColorPaletteCommand { get; set; }
        #endregion

        #region Properties
        public ObservableCollection<SimplifyColorPaletteDataVm> ColorPaletteItems { get; } = new ObservableCollection<SimplifyColorPaletteDataVm>();

        /// <summary>
        /// True when at least one named user-generated palette exists; the empty-named placeholder
        /// does not count.
        /// </summary>
        public bool UserGeneratedPalettesExist => UserGeneratedColorPalettes.Any();

        public string DeletePaletteWarningText => string.Format(Resources.DeleteColorPaletteDialogText, CurrentColorPalette.Name); 

        /// <summary>
        /// A name is valid when it is non-empty and unused by any palette, or when overwriting is
        /// chosen. The empty check is untrimmed, but a whitespace-only name trims to an empty
        /// string and so clashes with the placeholder while the placeholder is listed.
        /// </summary>
        public bool PaletteNameIsValid => (_savePaletteDialogName != "" && !PaletteNameAlreadyExists(_savePaletteDialogName)) || ShouldOverwritePalette;

        public bool PaletteCanBeDeleted => _currentColorPalette.Type == SimplifyPaletteType.UserGenerated;


        public ObservableCollection<SimplifyColorPaletteDataVm> UserGeneratedColorPalettes
        {
            get
            {
                // Builds a fresh filtered copy on every read, so changes to ColorPaletteItems
                // reach bindings only through explicit OnPropertyChanged calls for this property.
                return new ObservableCollection<SimplifyColorPaletteDataVm>(ColorPaletteItems.Where(palette => palette.Type == SimplifyPaletteType.UserGenerated && palette.Name != ""));

            }
        }

        public bool ShouldOverwritePalette
        {
            get => _shouldOverwritePalette;
            set
            {
                SetProperty(ref _shouldOverwritePalette, value);
                // PaletteNameIsValid reads this flag, so its binding is told to re-evaluate.
                OnPropertyChanged("PaletteNameIsValid");
            }
        }

        public string SavePaletteDialogName
        {
            get => _savePaletteDialogName;
            set
            {
                SetProperty(ref _savePaletteDialogName, value);
                OnPropertyChanged("PaletteNameIsValid");
            }
        }

        public SimplifyColorPaletteDataVm SelectedColorPaletteToOverwrite
        {
            get => _selectedColorPaletteToOverwrite;
            set => SetProperty(ref _selectedColorPaletteToOverwrite, value);
        }

        public SimplifyColorPaletteDataVm CurrentColorPalette
        {
            get => _currentColorPalette;
            set
            {
                SetProperty(ref _currentColorPalette, value);
                // Delete availability depends on the current palette's type, so it is refreshed
                // with every change.
                OnPropertyChanged("PaletteCanBeDeleted");
            }
        }

        public bool PaletteSettingsOpen
        {
            get => _paletteSettingsOpen;
            set => SetProperty(ref _paletteSettingsOpen, value);
        }

        #endregion

        public SimplifyColorPaletteDataVm FindColorPalette(SimplifyPaletteType paletteType)
        {
            // SingleOrDefault returns null when no palette has the type and throws when more than
            // one does, which can happen once several user-generated palettes exist.
            return ColorPaletteItems.SingleOrDefault(palette => palette.Type == paletteType);
        }

        public SimplifyColorPaletteDataVm FindUserGeneratedColorPalette(string paletteId)
        {
            // Matches on the string form of Id, so paletteId must be in the same format that
            // Id.ToString() produces.
            return ColorPaletteItems.SingleOrDefault(palette => palette.Type == SimplifyPaletteType.UserGenerated && palette.Id.ToString() == paletteId);
        }

        public void AddColorPalette(SimplifyColorPaletteDataVm palette)
        {
            //need to add new palette in the correct place to be sorted
            //1. factory palette ensure it is at the start of the collection
            if (palette.Type == SimplifyPaletteType.Factory)
            {
                ColorPaletteItems.Insert(0, palette);
            }
            else if (ColorPaletteItems.Count() == 1)
            {
                //only factory palette exists, but not not set as a selecteable palette.  Add blank palette to the list
                SimplifyColorPaletteDataVm blankPalette = new SimplifyColorPaletteDataVm("", SimplifyPaletteType.UserGenerated, new List<Color>(4));

                // The placeholder takes index 1, which the custom insert at index 2 and
                // RemoveColorPalette's two-item check both rely on.
                ColorPaletteItems.Add(blankPalette);
            }

            //2. custom palette goes immediately after factory palette
            if (palette.Type == SimplifyPaletteType.Custom)
            {
                ColorPaletteItems.Insert(2, palette);
                return;
            }

            //3. user generated placed sorted after factory/custom palettes
            if (palette.Type == SimplifyPaletteType.UserGenerated)
            {
                //see where we can insert into list to make sure alphabetically sorted
                int sortOffset = 0;
                // With items [Factory, placeholder, Custom, "Alpha", "Gamma"] and a new "Beta",
                // the loop stops at offset 1 because "Beta" sorts before "Gamma"; string.Compare
                // here is culture-sensitive.
                for (; sortOffset < UserGeneratedColorPalettes.Count(); ++sortOffset)
                {
                    //target palette name comes before the current one in our collection
                    if (string.Compare(palette.Name, UserGeneratedColorPalettes[sortOffset].Name) < 0)
                    {
                        break;
                    }
                }

                // The placeholder counts as non-user-generated because the filter drops empty
                // names. In the example this gives 5 - 2 = 3, so "Beta" is inserted at index 4,
                // between "Alpha" and "Gamma".
                var nonUserGeneratedPaletteCount = ColorPaletteItems.Count() - UserGeneratedColorPalettes.Count();
                ColorPaletteItems.Insert(nonUserGeneratedPaletteCount + sortOffset, palette);

                OnPropertyChanged("UserGeneratedColorPalettes");
            }
        }

        public void RemoveColorPalette(SimplifyColorPaletteDataVm palette)
        {
            ColorPaletteItems.Remove(palette);

            // When only the factory palette and the placeholder remain, no named user-generated
            // palettes are left, so the placeholder is removed as well.
            if (ColorPaletteItems.Count == 2)
            {
                if (ColorPaletteItems[0].Type == SimplifyPaletteType.Factory && ColorPaletteItems[1].Name == "")
                {
                    //no longer have a user created palette, remove placeholder palette so factory palette is resetting itself as new current palette
                    var blankPalette = ColorPaletteItems[1];
                    ColorPaletteItems.Remove(blankPalette);
                }
            }

            OnPropertyChanged("UserGeneratedColorPalettes");
            OnPropertyChanged("UserGeneratedPalettesExist");
        }

        public void SetColorPaletteColors(SimplifyPaletteType paletteType, List<Color> newColors)
        {
            var palette = ColorPaletteItems.SingleOrDefault(paletteItem => paletteItem.Type == paletteType);

            if (palette != null)
            {
                // Replaces the whole list reference. Nothing changes when no palette has the type,
                // and SingleOrDefault throws if several palettes match.
                palette.PaletteColors = newColors;
            }
        }

        private bool PaletteNameAlreadyExists(string paletteName)
        {
            foreach (SimplifyColorPaletteDataVm palette in ColorPaletteItems)
            {
                // Compares trimmed names ordinally, so names that differ only in case count as
                // distinct while surrounding spaces are ignored. Every palette is checked, factory
                // and custom included, and a null paletteName never matches a non-null name.
                if (string.CompareOrdinal(paletteName?.Trim(), palette.Name.Trim()) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        private string _savePaletteDialogName = "";
        private bool _shouldOverwritePalette;
        private SimplifyColorPaletteDataVm _selectedColorPaletteToOverwrite;
        private SimplifyColorPaletteDataVm _currentColorPalette = null;
        private bool _paletteSettingsOpen;
    }
}
