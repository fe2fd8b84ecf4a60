/*
 * Abstract base view model for a template read from JSON through Newtonsoft attributes. It turns
 * raw template data into display values: a title localized when read, a thumbnail scaled to a
 * fixed width and converted for WPF, and a supported-image count that depends on the template
 * version. Title lookup uses the product language, then the template's own Translations, then a
 * translations file. That file is loaded once into a static cache that every instance and subclass
 * shares. The feature switch is resolved from the dependency container on first use unless a value
 * was assigned first.
 */
using EditorDotNet.Utils.JsonConverters;
using Newtonsoft.Json;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Localization;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using TechSmith.DependencyInjection;
using TechSmith.Win32;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.CombineImages.ViewModels
{
    /// <summary>
    /// ViewModel representing a template, encapsulating its properties, thumbnail, and compatibility.
    /// </summary>
    public abstract class TemplateVm : ViewModelBase
    {
        #region Private

        /// <summary>
        /// Backing field for FeatureSwitch. It is protected so subclasses can assign it directly,
        /// and it stays null until the property is first read or set.
        /// </summary>
        protected IFeatureSwitch _featureSwitch;

        private const string EnglishLanguage = "en";
        private const int ThumbnailWidth = 165;
        private string _enTitle;
        private string _category;
        private int _numberOfSupportedImages;
        private Bitmap _thumbnail;
        private Version _templateVersion;
        private string _templateFilePath;
        private bool _selected;
        /// <summary>
        /// Static cache shared by every TemplateVm instance and subclass. It stays null until
        /// GlobalTranslation is first read, and after that it is never reloaded.
        /// </summary>
        protected static Dictionary<string, Dictionary<string, string>> _globalTranslation;

        protected IFeatureSwitch FeatureSwitch
        {
            // Resolves IFeatureSwitch from the container only when nothing has been assigned, then
            // keeps the result for later reads.
            get => _featureSwitch ?? (_featureSwitch = Dependency.DependencyContainer.Resolve<IFeatureSwitch>());
            set => _featureSwitch = value;
        }

        #endregion // Private

        #region Public

        /// <summary>
        /// Gets or sets the template title.
        /// </summary>
        [JsonProperty("TemplateName")]
        public string Title
        {
            get
            {
                // The language is looked up again on every read, so a change in UI culture shows
                // up the next time Title is read.
                string currentLanguage = ProductLanguage;
                if (currentLanguage == EnglishLanguage)
                {
                    // For English, the stored title is returned unchanged, because every
                    // translation table uses it as the key.
                    return _enTitle;
                }

                // Per-template translations are keyed first by language code and then by English
                // title. If they have an entry, it takes priority over the global file.
                if (Translations != null &&
                    Translations.TryGetValue(currentLanguage, out Dictionary<string, string> translations) &&
                    translations.TryGetValue(_enTitle, out string localizedTitle))
                {
                    return localizedTitle;
                }

                // A blank or whitespace-only entry in the global file falls back to the English
                // title instead of showing an empty name.
                if (GlobalTranslation.TryGetValue(currentLanguage, out Dictionary<string, string> globalTranslations) &&
                   globalTranslations.TryGetValue(_enTitle, out string text))
                {
                    return string.IsNullOrWhiteSpace(text) ? _enTitle : text;
                }

                return _enTitle;
            }
            // The JSON "TemplateName" value is stored as the English title. Title's getter never
            // returns it directly for non-English languages unless both lookups fail.
            set => SetProperty(ref _enTitle, value);
        }

        /// <summary>
        /// Gets or sets the languages.
        /// </summary>
        [JsonProperty("Languages")]
        public Dictionary<string, Dictionary<string, string>> Translations { private get; set; }

        /// <summary>
        /// Gets or sets the template category.
        /// </summary>
        [JsonConverter(typeof(TemplateCategoryStringLocalizationJsonConverter))]
        public string Category
        {
            get => _category;
            set => SetProperty(ref _category, value);
        }

        /// <summary>
        /// Gets or sets the number of images the template supports.
        /// </summary>
        [JsonProperty("DropZoneCount")]
        public int NumberOfSupportedImages
        {
            // A template at or above LayoutsIntroduced with a DropZoneCount of 0 reports
            // int.MaxValue, so it is treated as accepting any number of images. An older template
            // with 0 reports 0.
            get => TemplateVersion >= TemplateVersions.LayoutsIntroduced && _numberOfSupportedImages == 0 ?
                int.MaxValue : _numberOfSupportedImages;
            set => SetProperty(ref _numberOfSupportedImages, value);
        }

        /// <summary>
        /// Gets or sets (write-only) the thumbnail bitmap.
        /// </summary>
        [JsonConverter(typeof(BitmapConverter))]
        public Bitmap Thumbnail { set => SetProperty(ref _thumbnail, value); }

        /// <summary>
        /// Gets or sets the template version.
        /// </summary>
        [JsonProperty("Version")]
        public Version TemplateVersion
        {
            get => _templateVersion;
            set => SetProperty(ref _templateVersion, value);
        }

        /// <summary>
        /// Gets the thumbnail as a BitmapSource for display.
        /// </summary>
        [JsonIgnore]
        public BitmapSource ThumbnailSource
        {
            get
            {
                //handle null or empty thumbnail
                if (_thumbnail == null || _thumbnail.Width == 0)
                {
                    return null;
                }

                // Scales to the fixed 165-pixel width and keeps the aspect ratio. For example, a
                // 330x200 source gives a scale of 0.5 and a height of 100, so the result is
                // 165x100. The zero-width check above prevents a division by zero here.
                double scale = (double)ThumbnailWidth / _thumbnail.Width;
                int scaledHeight = (int)Math.Round(_thumbnail.Height * scale);

                // Using clause to prevent leaking Bitmap object
                using (Bitmap scaledBitmap = new Bitmap(ThumbnailWidth, scaledHeight))
                {
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(scaledBitmap))
                    {
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                        g.DrawImage(_thumbnail, new Rectangle(0, 0, ThumbnailWidth, scaledHeight));
                    }

                    // GetHbitmap allocates a GDI bitmap that the managed Bitmap does not own, so
                    // it must be deleted in the finally block even when the conversion throws.
                    IntPtr bitmapHandle = scaledBitmap.GetHbitmap();

                    try
                    {
                        // A zero palette handle and Int32Rect.Empty convert the whole bitmap
                        // without a palette.
                        return Imaging.CreateBitmapSourceFromHBitmap(
                            bitmapHandle,
                            IntPtr.Zero,
                            System.Windows.Int32Rect.Empty,
                            BitmapSizeOptions.FromEmptyOptions());
                    }
                    finally
                    {
                        //need to free the HBitmap to prevent leak
                        _ = GDI32.DeleteObject(bitmapHandle);
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the file path of the template file.
        /// </summary>
        [JsonIgnore]
        public string TemplateFilePath
        {
            get => _templateFilePath;
            set => SetProperty(ref _templateFilePath, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether true if using old image format.
        /// </summary>
        [JsonIgnore]
        public bool IsLegacyTemplate { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the item is selected.
        /// </summary>
        [JsonIgnore]
        public bool Selected
        {
            get => _selected;
            set => SetProperty(ref _selected, value);
        }

        /// <summary>
        /// Gets the template tooltip.
        /// </summary>
        public string ToolTip => FeatureSwitch.IsFeatureEnabled(SwitchedFeature.ShowDebugInformation) ? TemplateFilePath : null;

        /// <summary>
        /// Gets a value indicating whether the template compatibility.
        /// </summary>
        public bool IsCompatible => TemplateVersion == null || TemplateVersions.LeastCompatible <= TemplateVersion && TemplateVersion <= TemplateVersions.HighestCompatible;

        /// <summary>
        /// Resolved on every access through GetLanguage; the result is not cached.
        /// </summary>
        private static string ProductLanguage => GetLanguage();

        private static string GetLanguage()
        {
            string culture = Dependency.DependencyContainer
                 ?.Resolve<ICultureRetriever>()
                 ?.GetCurrentAppUICulture()
                 ?.Name;

            // Only these exact culture names map to their two-letter codes. Any other culture,
            // such as "fr-CA", falls back to English. A null culture also falls back, which
            // happens when the container, the retriever or the culture is missing.
            switch (culture)
            {
                case "fr-FR":
                    return "fr";

                case "de-DE":
                    return "de";

                case "es-ES":
                    return "es";

                case "ja-JP":
                    return "ja";

                case "pt-BR":
                    return "pt";

                default:
                    return EnglishLanguage;
            }
        }

        private static Dictionary<string, Dictionary<string, string>> GlobalTranslation
        {
            get
            {
                // Any failure to read or parse the file is caught and replaced with an empty
                // dictionary. Title then falls back to English, and the file is not read again.
                if (_globalTranslation == null)
                {
                    try
                    {
                        // The file sits in a Templates folder under the application base
                        // directory. Its nesting is language code, then English title, then
                        // translated title.
                        _globalTranslation = JsonConvert.DeserializeObject<Dictionary<string, Dictionary<string, string>>>(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Templates", "Translations.json")));
                    }
                    catch
                    {
                        _globalTranslation = new Dictionary<string, Dictionary<string, string>>();
                    }
                }

                return _globalTranslation;
            }
        }

        #endregion Public
    }
}
