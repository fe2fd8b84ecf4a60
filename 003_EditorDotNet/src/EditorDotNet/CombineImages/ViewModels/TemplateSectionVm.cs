using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using EditorDotNet.Utils.JsonConverters;
using Newtonsoft.Json;
using SnagitCommonDotNetRes;
using ToolsManager;
using TechSmith.Win32;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.CombineImages.ViewModels
{
    /// <summary>
    /// ViewModel for a template section, encapsulating section metadata, graphics, and display properties.
    /// </summary>
    public class TemplateSectionVm : ViewModelBase
    {
        #region Private

        private const int ThumbnailWidth = 100;

        private string _sectionId;
        private Version _minRequiredVersion;
        private string _sectionType;
        private string _toolMode;
        private int _dropZoneGroupId;
        private bool _isLocked;
        private float _rotationAngle;
        private List<TemplateSectionGraphicVm> _sectionGraphics;
        private Bitmap _sectionThumbnail;

        #endregion // Private
        #region Public

        /// <summary>
        /// Gets or sets the unique section ID (GUID as string).
        /// </summary>
        [JsonProperty("SectionID")]
        public string SectionId
        {
            get => _sectionId;
            set => SetProperty(ref _sectionId, value);
        }

        /// <summary>
        /// Gets or sets the minimum required section version to determine whether the template is compatible.
        /// </summary>
        [JsonProperty("MinRequiredVersion")]
        public Version MinRequiredVersion
        {
            get => _minRequiredVersion;
            set => SetProperty(ref _minRequiredVersion, value);
        }

        /// <summary>
        /// Gets or sets the section type (e.g., SectionTypeHeader, SectionTypeBody, SectionTypeFooter).
        /// </summary>
        [JsonProperty("SectionType")]
        public string SectionType
        {
            get => _sectionType;
            set => SetProperty(ref _sectionType, value);
        }

        /// <summary>
        /// Gets or sets the tool mode in string form.
        /// </summary>
        [JsonProperty("ToolMode")]
        public string ToolMode
        {
            get => _toolMode;
            set => SetProperty(ref _toolMode, value);
        }

        /// <summary>
        /// Gets or sets the drop zone group ID.
        /// </summary>
        [JsonProperty("DropZoneGroupId")]
        public int DropZoneGroupId
        {
            get => _dropZoneGroupId;
            set => SetProperty(ref _dropZoneGroupId, value);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the section is locked.
        /// </summary>
        [JsonProperty("IsLocked")]
        public bool IsLocked
        {
            get => _isLocked;
            set => SetProperty(ref _isLocked, value);
        }

        /// <summary>
        /// Gets or sets the rotation angle of the section in degrees.
        /// </summary>
        [JsonProperty("RotationAngle")]
        public float RotationAngle
        {
            get => _rotationAngle;
            set => SetProperty(ref _rotationAngle, value);
        }

        /// <summary>
        /// Gets a value indicating whether the section is repeatable (maps to ToolMode == RepeatableSection).
        /// </summary>
        [JsonIgnore]
        public bool IsRepeatable => ToolMode == "RepeatableSection";

        /// <summary>
        /// Gets or sets the collection of graphics (drop zones, text zones, etc.) in this section.
        /// </summary>
        [JsonProperty("SectionGraphics")]
        public List<TemplateSectionGraphicVm> SectionGraphics
        {
            get => _sectionGraphics;
            // DropZoneCount is derived from this list, and through it the name of a body section.
            set => SetProperty(ref _sectionGraphics, value);
        }

        /// <summary>
        /// Gets or sets the section thumbnail image (Base64-encoded in JSON).
        /// Write-only; use <see cref="ThumbnailSource"/> for display.
        /// </summary>
        [JsonProperty("SectionThumbnail")]
        [JsonConverter(typeof(BitmapConverter))]
        public Bitmap SectionThumbnail { set => SetProperty(ref _sectionThumbnail, value); }

        /// <summary>
        /// Gets the section thumbnail as a BitmapSource for WPF display, generated from SectionThumbnail.
        /// </summary>
        [JsonIgnore]
        public BitmapSource ThumbnailSource
        {
            // Each read builds a new 100 px wide BitmapSource from SectionThumbnail. A zero width
            // returns null rather than dividing by zero.
            get
            {
                // Handle null or empty thumbnail
                if (_sectionThumbnail == null || _sectionThumbnail.Width == 0)
                {
                    return null;
                }

                // Calculate scaled height to maintain aspect ratio
                double scale = (double)ThumbnailWidth / _sectionThumbnail.Width;
                // Keeps the aspect ratio: a 400x300 thumbnail scales by 0.25 to 100x75.
                int scaledHeight = (int)Math.Round(_sectionThumbnail.Height * scale);
                using (Bitmap scaledBitmap = new Bitmap(ThumbnailWidth, scaledHeight))
                {
                    using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(scaledBitmap))
                    {
                        g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                        g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                        g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                        g.DrawImage(_sectionThumbnail, new Rectangle(0, 0, ThumbnailWidth, scaledHeight));
                    }

                    // The GDI handle must be freed by the caller. The finally runs after the
                    // return value is produced, and also if the conversion throws.
                    IntPtr bitmapHandle = scaledBitmap.GetHbitmap();

                    try
                    {
                        return Imaging.CreateBitmapSourceFromHBitmap(
                            bitmapHandle,
                            IntPtr.Zero,
                            System.Windows.Int32Rect.Empty,
                            BitmapSizeOptions.FromEmptyOptions());
                    }
                    finally
                    {
                        // Free the HBitmap to prevent memory leaks
                        _ = GDI32.DeleteObject(bitmapHandle);
                    }
                }
            }
        }

        /// <summary>
        /// Gets a display-friendly name for the section (derived from SectionType). Ignored in JSON serialization.
        /// </summary>
        [JsonIgnore]
        public string SectionName
        {
            get
            {
                // Matching is exact and case-sensitive. A null or unknown type gives an empty
                // name.
                switch (SectionType)
                {
                    case "SectionTypeHeader":
                        return Resources.TemplateAddMenuHeader;

                    case "SectionTypeBody":
                        return GetBodySectionName();

                    case "SectionTypeFooter":
                        return Resources.TemplateAddMenuFooter;

                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// A body section that holds any drop zone is named as an image body; otherwise it is named
        /// as a text body. Only graphics whose ToolMode is DropZone count, null entries are
        /// skipped, and a null SectionGraphics counts as zero.
        /// </summary>
        private string GetBodySectionName()
        {
            if (DropZoneCount > 0)
            {
                // Index 0 gives the plain name, and a positive index appends a suffix: index 2
                // gives the name followed by -2. A negative index gives an empty name. The indices
                // are not read from JSON and default to 0.
                switch (ImageBodySectionIndex)
                {
                    case 0:
                        return Resources.TemplateAddMenuImageBody;
                    case int index when index > 0:
                        return Resources.TemplateAddMenuImageBody + string.Format("-{0}", ImageBodySectionIndex);
                    default:
                        return string.Empty;
                }
            }
            switch (TextBodySectionIndex)
            {
                case 0:
                    return Resources.TemplateAddMenuTextBody;

                case int index when index > 0:
                    return Resources.TemplateAddMenuTextBody + string.Format("-{0}", TextBodySectionIndex);

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Gets or sets the index of the body section.
        /// </summary>
        [JsonIgnore]
        public int TextBodySectionIndex { get; set; }

        /// <summary>
        /// Gets or sets the ordinal index of the body section.
        /// </summary>
        [JsonIgnore]
        public int ImageBodySectionIndex { get; set; }

        /// <summary>
        /// Gets the count of drop zones in this section (derived from SectionGraphics in ToolMode.DropZone);
        /// ignored in JSON serialization
        /// </summary>
        [JsonIgnore]
        public int DropZoneCount => SectionGraphics?.Count(sg => sg != null && sg.ToolMode == global::ToolsManager.ToolMode.DropZone) ?? 0;

        #endregion // Public
    }
}
