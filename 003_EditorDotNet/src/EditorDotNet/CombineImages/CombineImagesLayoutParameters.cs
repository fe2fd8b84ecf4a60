using System.ComponentModel;
using CodeGeneration;
using Newtonsoft.Json;

namespace EditorDotNet.CombineImages
{
	/// <summary>
	/// The location of an object relative to the center image.
	/// </summary>
	[GenerateInteropDataObject]
	public class CombineImagesObjectLocation
	{
		/// <summary>
		/// The cell on the grid (where objects are placed) this object is in.
		/// </summary>
		public PlacementDirections GridCell { get; set; }

		/// <summary>
		/// The position of this object within it's cell.
		/// </summary>
		public PlacementDirections PositionInCell { get; set; }
	}

    /// <summary>
    /// Common definition of an image and an optional image description.
    /// </summary>
    [GenerateInteropDataObject]
    public class CombineImagesItemInfo
    {
        public string FilePath { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// Parameterless so a serializer can create an instance and then set FilePath and
        /// Description.
        /// </summary>
        public CombineImagesItemInfo()
        {

        }
            
        /// <summary>
        /// Neither value is checked, so either may be null or empty.
        /// </summary>
        public CombineImagesItemInfo(string filePath, string description)
        {
            FilePath = filePath;
            Description = description;
        }
    }

	/// <summary>
	/// A simple wrapper for all of the values we need to save / restore Combine Images layout.
	/// </summary>
	[GenerateInteropDataObject]
	public class CombineImagesLayoutParameters : IGlobalTemplateSettings
	{
		//The name of the file we store on disk to persist these properties between sessions.
        public const string CombineJsonFileName = "CombineDialogProperties.json";

        #region persisted properties
        /// <summary>
        /// Specifies the overall layout style we use for this template when we combine images.
        /// </summary>
        public CanvasLayout Layout { get; set; }

        /// <summary>
        /// Specifies the font used when we draw steps and descriptions in gallery view.
        /// </summary>
        public string FontFamily { get; set; }

        /// <summary>
        /// The ARGB font color.
        /// </summary>
		public string FontARGBColor { get; set; }

		/// <summary>
		/// The ARGB background color for the canvas.
		/// </summary>
        public string CanvasARGBColor { get; set; }

		/// <summary>
		/// The ARGB image border and background color for the step number.
		/// </summary>
        public string StepARGBColor { get; set; }

		/// <summary>
		/// Specifies if the user wants steps added to this layout or not.
		/// </summary>
        public bool AddSteps { get; set; }

		/// <summary>
		/// Template user name.
		/// </summary>
		public string UserName { get; set; }

        /// <summary>
        /// Specifies what happens to source images if they're larger than their drop zone.
        /// </summary>
        [DefaultValue(DropZoneImageScaleType.FillEntireDropZone)]
        [JsonProperty(DefaultValueHandling = DefaultValueHandling.Populate)]
        public DropZoneImageScaleType DropZoneImageScale { get; set; }
        #endregion


        #region unpersisted properties
        /// <summary>
        /// Minutes
        /// </summary>
        [JsonIgnore]
        public int NumberMinutes { get; set; }

		/// <summary>
		/// Template file path
		/// </summary>
		[JsonIgnore]
		public string TemplateFilePath { get; set; }

		/// <summary>
		/// The name of the template.  NOTE: this property is not persisted.  Always look to use the CombineData.TemplateName (backed by registry) as the one source of truth.
		/// </summary>
		[JsonIgnore]
		public string TemplateName { get; set; }

		/// <summary>
		/// The title that will override any rendered content from model values (so the title is the same in both ribbon template picker and in combine gallery
		/// </summary>
		[JsonIgnore]
		public string Title { get; set; }

		/// <summary>
		/// Step width in pixels.
		/// </summary>
		[JsonIgnore]
        public int StepWidth { get; set; }

		/// <summary>
		/// Step height in pixels.
		/// </summary>
		[JsonIgnore]
        public int StepHeight { get; set; }

		/// <summary>
		/// The overall padding from the image to the edge of the processed image in pixels.
		/// </summary>
		[JsonIgnore]
        public int Padding { get; set; }

		/// <summary>
		/// The padding between the image and the description in pixels.
		/// </summary>
		[JsonIgnore]
        public int DescriptionPadding { get; set; }

		/// <summary>
		/// The location of the step bubble relative to the center image.
		/// </summary>
		[JsonIgnore]
		public CombineImagesObjectLocation StepPosition { get; set; }

		/// <summary>
		/// The location of the description relative to the center image.
		/// </summary>
		[JsonIgnore]
		public CombineImagesObjectLocation DescriptionPosition { get; set; }

		/// <summary>
		/// Indicates whether images are balanced horizontally
		/// </summary>
		[JsonIgnore]
		public bool BalanceHorizontal { get; set; }

        /// <summary>
        /// Indicates whether images are balanced vertically
        /// </summary>
        [JsonIgnore]
        public bool BalanceVertical { get; set; }
        #endregion

        #region unsaved properties

        /// <summary>
        /// Version of the combined image template.
        /// Version naming convention:
        ///   A complete set of built-in templates is to be version "1.0".
        ///   Fixed versions of a built-in template are by number incrementing to the right.
        ///     This includes a built-in template being redesigned for e.g. new/changed objects
        ///     or layouts desings.
        ///   Custom designed templates will begin at "2.0".
        ///     Fixed versions of a custom template are by number incrementing to the right.
        /// </summary>
        public readonly double Version = 1.0;

        #endregion

        /// <summary>
        /// All strings start as null here, so IsValid returns false until the four style strings
        /// are set. The DefaultValue on DropZoneImageScale applies only when the JSON being
        /// deserialized lacks that property. An instance built in code keeps the enum's zero value.
        /// </summary>
        public CombineImagesLayoutParameters()
		{
		}

		/// <summary>
		/// Sets only the persisted style values. UserName, DropZoneImageScale and every JsonIgnore
		/// property keep their defaults, and StepPosition and DescriptionPosition stay null.
		/// </summary>
		public CombineImagesLayoutParameters(CanvasLayout layout, string fontFamily, string fontARGBColor, string canvasARGBColor, string stepARGBColor, bool addSteps)
			: this()
		{
			Layout = layout;
			FontFamily = fontFamily;
			FontARGBColor = fontARGBColor;
			CanvasARGBColor = canvasARGBColor;
			StepARGBColor = stepARGBColor;
			AddSteps = addSteps;
		}

		/// <summary>
		/// Determine if this template is valid.
		/// </summary>
		/// <returns></returns>
		public bool IsValid()
		{
			// Only the four style strings are checked, and a whitespace-only string counts as
			// missing. Layout, AddSteps, UserName and the unpersisted sizes and positions are not
			// looked at, so zero Padding or null positions still pass. The colors are not parsed
			// here. A non-empty string that cannot be parsed passes this check and later becomes a
			// default Color in UnwrapStringColor.
			return !string.IsNullOrWhiteSpace(FontFamily) && !string.IsNullOrWhiteSpace(FontARGBColor) && !string.IsNullOrWhiteSpace(CanvasARGBColor) && !string.IsNullOrWhiteSpace(StepARGBColor);
		}
	}
}
