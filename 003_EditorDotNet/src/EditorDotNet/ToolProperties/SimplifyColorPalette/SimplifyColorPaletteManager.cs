/*
 * Manages the Simplify tool's color palettes: a built-in image-colors palette, an optional custom
 * palette, and user-generated palettes kept as palette files in a Palettes folder under the user
 * settings directory. The constructor builds the shared view model, wires its save, delete and
 * selection commands to the handlers below, seeds the image palette, and then loads the palette
 * files it finds on disk. Interop callers push colors in through SetImageColorPalette and
 * SetCustomColorPalette. The save and delete dialogs edit ColorPalettesVm, and their result is
 * then written to disk or removed from it. ToolControls must be set before any command runs, since
 * the handlers call into it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Library.Interop;
using SnagitCommonDotNet;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using SnagitCommonDotNetRes;
using static TechSmith.DependencyInjection.Dependency;
using WPFCommonControls;
using WPFCommonViewModel.Command;

// ReSharper disable once CheckNamespace
namespace EditorDotNet.ToolProperties.SimplifyColorPalette
{
    [CodeGeneration.Classification.DependencyResolution(typeof(ISimplifyColorPaletteManager))]
    [CodeGeneration.Classification.DependencyResolution(typeof(IColorPaletteManagerInterop))]
    internal class SimplifyColorPaletteManager : ISimplifyColorPaletteManager, IColorPaletteManagerInterop
    {
        /// <summary>
        /// Maps fixed palette ids to localized display names. LocalizePaletteNames swaps the stored
        /// name of any loaded palette whose id is a key here, so these palettes show in the current
        /// UI language.
        /// </summary>
        private static readonly Dictionary<Guid, string> LocalizedDefaultPalettes = new Dictionary<Guid, string>
        {
            { Guid.Parse("88587969-d55c-4ad7-9885-a87214d15cd3"), Resources.SimplifyLightGrayscalePaletteText },
            { Guid.Parse("88587969-d55c-4ad7-9885-a87214d15cd4"), Resources.SimplifyDarkGrayscalePaletteText }
        };

        private const string PaletteFileExtension = ".snagpalette";
        /// <summary>
        /// The placeholder is filled with a palette's Id, so every palette lives in a file named by
        /// its id. Saving and deleting build paths with this same format, so their paths match.
        /// </summary>
        private const string PaletteFileNameFormat = "{0}"+PaletteFileExtension;
        private readonly string _palettesDir;
        private readonly string _backupDir;
        private readonly IDirectory _directory;
        private readonly IFileAccessor _fileAccessor;
        /// <summary>
        /// Reads and writes palette files in both directions: import, startup load and save.
        /// </summary>
        private readonly ISerializer<SimplifyColorPaletteDataVm> _paletteSerializer;

        private readonly string _imageColorPaletteName = Resources.SimplifyImageColorPaletteText;
        private readonly string _customColorPaletteName = Resources.SimplifyCustomColorPaletteText;

        /// <summary>
        /// The image palette starts as four copies of this gray until real image colors arrive
        /// through SetImageColorPalette.
        /// </summary>
        private readonly Color _simplifyDefaultGray = Color.FromRgb(146,146,146);

        public SimplifyColorPaletteVm ColorPalettesVm { get; }
        public ToolsManager.ToolControlsVm ToolControls { get; set; }

        /// <summary>
        /// Static, so it holds the dialog most recently opened by any instance.
        /// </summary>
        private static Window _window;

        public SimplifyColorPaletteManager(
            ISnagitPaths snagitPaths, 
            IDirectory directory,
            IFileAccessor fileAccessor, 
            ISerializer<SimplifyColorPaletteDataVm> paletteSerializer )
        {
            _directory = directory;
            _fileAccessor = fileAccessor;
            _paletteSerializer = paletteSerializer;

            ColorPalettesVm = new SimplifyColorPaletteVm
            {
                ColorPaletteSelectedCommand = new RelayCommand(HandleColorPaletteSelectionChanged),
                SaveColorPaletteCommand = new RelayCommand(SaveCurrentColorPalette),
                DeleteColorPaletteCommand = new RelayCommand(DeleteCurrentColorPalette)
            };

            // The folders are created here, before DeserializeColorPalettes reads from them, so
            // the load never meets a missing directory.
            _palettesDir = Path.Combine(snagitPaths.UserSettingsDirectory, "Palettes");
            _backupDir = Path.Combine(_palettesDir, "Backup");
            directory.CreateDirectoryIfItDoesntExist( _palettesDir );
            directory.CreateDirectoryIfItDoesntExist( _backupDir );

            var defaultImageColorPalette = new SimplifyColorPaletteDataVm( _imageColorPaletteName,
                SimplifyPaletteType.ImageColors,
                new List<Color> { _simplifyDefaultGray, _simplifyDefaultGray, _simplifyDefaultGray, _simplifyDefaultGray });

            // The image palette is added and made current before any file loads, so a current
            // palette exists even when no file loads. SetCustomColorPalette and
            // DeleteColorPaletteFile fall back to it.
            ColorPalettesVm.AddColorPalette( defaultImageColorPalette );
            ColorPalettesVm.CurrentColorPalette = defaultImageColorPalette;
           

            DeserializeColorPalettes();
        }

        public string ImageColorPaletteName() => _imageColorPaletteName;

        public string CustomColorPaletteName() => _customColorPaletteName;

        public SimplifyColorPaletteDataVm ActiveColorPalette() => ColorPalettesVm.CurrentColorPalette;

        public void SetActiveColorPalette(SimplifyColorPaletteDataVm colorPalette) => ColorPalettesVm.CurrentColorPalette = colorPalette;

        /// <summary>
        /// paletteId is used only for UserGenerated palettes, since many can exist. Other types are
        /// looked up by type alone.
        /// </summary>
        public SimplifyColorPaletteDataVm FindColorPalette(SimplifyPaletteType paletteType, string paletteId = "")
        {
            return paletteType == SimplifyPaletteType.UserGenerated 
                ? ColorPalettesVm.FindUserGeneratedColorPalette(paletteId) 
                : ColorPalettesVm.FindColorPalette(paletteType);
        }

        /// <summary>
        /// Three cases. With no custom palette and a non-empty list, one is added but not made
        /// current. With a custom palette and an empty list, it is removed. With a custom palette
        /// and colors, its colors are replaced. No custom palette and an empty list does nothing.
        /// For example, three colors with no custom palette yields a new three-color custom
        /// palette.
        /// </summary>
        public void SetCustomColorPalette(List<InteropColor> colors)
        {
            var customPalette = ColorPalettesVm.FindColorPalette(SimplifyPaletteType.Custom);
            if (customPalette == null && colors.Any())
            {
                var newPalette = new SimplifyColorPaletteDataVm(
                    _customColorPaletteName,
                    SimplifyPaletteType.Custom,
                    ConvertInteropToPaletteColors(colors));

                ColorPalettesVm.AddColorPalette(newPalette);
            }
            else if (customPalette != null && !colors.Any())
            {
                // Current moves to the image palette before the removal, so it never points at the
                // removed palette.
                if (ColorPalettesVm.CurrentColorPalette.Type == SimplifyPaletteType.Custom)
                {
                    ColorPalettesVm.CurrentColorPalette =
                        ColorPalettesVm.FindColorPalette(SimplifyPaletteType.ImageColors);
                }

                ColorPalettesVm.RemoveColorPalette(customPalette);
            }
            else if (customPalette != null)
            {
                ColorPalettesVm.SetColorPaletteColors(SimplifyPaletteType.Custom, ConvertInteropToPaletteColors(colors));
            }
        }

        public void SetImageColorPalette(List<InteropColor> colors)
        {
            var imageColorPalette = ColorPalettesVm.FindColorPalette(SimplifyPaletteType.ImageColors);
            // An empty list leaves the previous colors in place, such as the four default grays.
            if (imageColorPalette != null && colors.Any())
            {
                ColorPalettesVm.SetColorPaletteColors(
                    SimplifyPaletteType.ImageColors,
                    ConvertInteropToPaletteColors(colors));
            }
        }

        public void CreateCustomColorPalette(System.Collections.ObjectModel.ObservableCollection<ColorVm> colors, bool isActivePalette)
        {
            // Copies the Color of each ColorVm, in order, into a plain list for the private
            // overload.
            var colorsAsList = new List<Color>(colors?.Select(x => x.Color).ToList());
            CreateCustomColorPalette(colorsAsList, isActivePalette);
        }

        /// <summary>
        /// The new palette becomes current only when isActivePalette is true.
        /// </summary>
        private void CreateCustomColorPalette(List<Color> colors, bool isActivePalette)
        {
            var customPalette = new SimplifyColorPaletteDataVm(
                _customColorPaletteName,
                SimplifyPaletteType.Custom,
                colors);

            ColorPalettesVm.AddColorPalette(customPalette);
            if (isActivePalette)
            {
                ColorPalettesVm.CurrentColorPalette = customPalette;
            }
        }

        /// <summary>
        /// One Color per InteropColor through ToColor, keeping the order.
        /// </summary>
        public static List<Color> ConvertInteropToPaletteColors(List<InteropColor> interopColorList)
        {
            return new List<Color>(interopColorList.Select(interopColor => interopColor.ToColor()).ToList());
        }

        /// <summary>
        /// Each file is read and forced to UserGenerated whatever type it stored. It is then
        /// localized and written into the palettes folder under its id, so it loads again on the
        /// next start. An unreadable file raises ArgumentException, which is not caught here. That
        /// stops the loop at that file, and the files before it stay imported.
        /// </summary>
        public void ImportColorPalettes(List<string> filePaths)
        {
            foreach (var filePath in filePaths)
            {
                var palette = DeserializePalette(filePath);
                palette.Type = SimplifyPaletteType.UserGenerated;
                LocalizePaletteNames(palette);
                SerializeColorPalette(palette);
                ColorPalettesVm.AddColorPalette(palette);
            }
        }

        /// <summary>
        /// Pushes the view model's newly selected palette to the tool controls.
        /// </summary>
        private void HandleColorPaletteSelectionChanged()
        {
            ToolControls.SetActiveColorPalette(ColorPalettesVm.CurrentColorPalette);
        }

        private void SaveCurrentColorPalette()
        {
            // Closes the settings popup before the modal dialog opens.
            ColorPalettesVm.PaletteSettingsOpen = false;

            if (ColorPalettesVm.UserGeneratedColorPalettes.Any())
            {
                // Preselects the first user palette as the overwrite target, so choosing to
                // overwrite starts with a selection.
                ColorPalettesVm.SelectedColorPaletteToOverwrite = ColorPalettesVm.UserGeneratedColorPalettes[0];
            }

            _window = new Simplify.SaveColorPaletteDialog
            {
                DataContext = ColorPalettesVm,
                Topmost = true
            };

            // Blocks until the dialog closes. Only a true result goes on to save.
            var result = _window.ShowDialog(DependencyContainer.Resolve<IParentWindowWrapper>().Handle);

            // Read after the dialog closes, so this is the palette that was current while the
            // dialog was open.
            var colorPaletteToSave = ActiveColorPalette();

            if (result.HasValue && result.Value && colorPaletteToSave != null)
            {
                // A new palette is made when a name was typed and overwrite was not chosen.
                // Otherwise the chosen existing palette takes the active palette's colors and is
                // saved again under its own id.
                if (ColorPalettesVm.SavePaletteDialogName.Any() && !ColorPalettesVm.ShouldOverwritePalette)
                {
                    // Named from the dialog and typed UserGenerated, so DeserializeColorPalettes
                    // lists it again on the next start.
                    var newColorPalette = new SimplifyColorPaletteDataVm(ColorPalettesVm.SavePaletteDialogName, SimplifyPaletteType.UserGenerated, colorPaletteToSave.PaletteColors);
                    ColorPalettesVm.AddColorPalette(newColorPalette);
                    ColorPalettesVm.CurrentColorPalette = newColorPalette;
                    SerializeColorPalette(newColorPalette);
                }
                else
                {
                    ColorPalettesVm.SelectedColorPaletteToOverwrite.PaletteColors = colorPaletteToSave.PaletteColors;
                    ColorPalettesVm.CurrentColorPalette = ColorPalettesVm.SelectedColorPaletteToOverwrite;
                    SerializeColorPalette(ColorPalettesVm.SelectedColorPaletteToOverwrite);
                }

                // A custom palette that was saved as a user palette is removed, and ToolControls
                // is told to drop it.
                if (colorPaletteToSave.Type == SimplifyPaletteType.Custom)
                {
                    ColorPalettesVm.RemoveColorPalette(colorPaletteToSave);
                    ToolControls.DeleteCustomColorPalette();
                }
            }

            // Cleared whether the dialog was confirmed or cancelled, so the next save dialog opens
            // empty.
            ColorPalettesVm.SavePaletteDialogName = "";
        }

        private void DeleteCurrentColorPalette()
        {
            ColorPalettesVm.PaletteSettingsOpen = false;
            _window = new Simplify.DeleteColorPaletteDialog
            {
                DataContext = ColorPalettesVm,
                Topmost = true
            };

            var result = _window.ShowDialog(DependencyContainer.Resolve<IParentWindowWrapper>().Handle);

            if (result.HasValue && result.Value)
            {
                // Acts on the current palette, the one shown when the dialog opened.
                DeleteColorPaletteFile(ColorPalettesVm.CurrentColorPalette);
            }
        }

        private void DeleteColorPaletteFile(SimplifyColorPaletteDataVm palette)
        {
            // The file is removed from the palettes folder and from Backup. DeleteIfExists lets
            // either file be absent.
            var paletteFilename = Path.Combine(_palettesDir, string.Format(PaletteFileNameFormat, palette.Id));
            _fileAccessor.DeleteIfExists(paletteFilename);

            var backupFilename = Path.Combine(_backupDir, string.Format(PaletteFileNameFormat, palette.Id));
            _fileAccessor.DeleteIfExists(backupFilename);

            // The image palette becomes current before the removal, so current never refers to the
            // deleted palette.
            SetActiveColorPalette(FindColorPalette(SimplifyPaletteType.ImageColors));

            ColorPalettesVm.RemoveColorPalette(palette);
            ToolControls.UserGeneratedPaletteDeleted();
        }

        private void SerializeColorPalette(SimplifyColorPaletteDataVm colorPalette)
        {
            var filePath = Path.Combine(_palettesDir, string.Format(PaletteFileNameFormat, colorPalette.Id));
            _paletteSerializer.Serialize(filePath, false, colorPalette);
        }

        private void DeserializeColorPalettes()
        {
            // Top level only, so files in the Backup subfolder are not loaded as palettes.
            var palettesDir = _directory.GetFiles(_palettesDir, "*" + PaletteFileExtension, SearchOption.TopDirectoryOnly);
            foreach (var palettePath in palettesDir)
            {
                SimplifyColorPaletteDataVm palette = null;
                try
                {
                    palette = DeserializePalette(palettePath);
                }
                catch (ArgumentException)
                {
                    // A palette file that can't be read is skipped; the others still load.
                }

                if (palette != null)
                {
                    // Every palette read from disk is treated as user-generated, whatever type the
                    // file held.
                    palette.Type = SimplifyPaletteType.UserGenerated;
                    LocalizePaletteNames(palette);
                    ColorPalettesVm.AddColorPalette(palette);
                }
            }
        }

        private SimplifyColorPaletteDataVm DeserializePalette(string filePath)
        {
            SimplifyColorPaletteDataVm palette = null;
            try
            {
                palette = _paletteSerializer.Deserialize(filePath);
            }
            catch (Exception e)
            {
                // Any serializer failure is rethrown as ArgumentException, with the original as
                // the inner exception. DeserializeColorPalettes then needs to catch only that one
                // type to skip bad files.
                throw new ArgumentException("Color Palette Failed to Deserialize", e);
            }

            return palette;
        }

        private static void LocalizePaletteNames(SimplifyColorPaletteDataVm palette)
        {
            // Palettes whose id is not in the map keep the name stored in their file.
            if (LocalizedDefaultPalettes.ContainsKey(palette.Id))
            {
                palette.Name = LocalizedDefaultPalettes[palette.Id];
            }
        }
    }
}
