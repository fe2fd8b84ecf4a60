namespace EditorDotNet.CombineImages
{
    /// <summary>
    /// This is a class that contains the properties from the Combine Dialog.
    /// </summary>
    public class CombineDialogJsonProperties
    {
        /// <summary>
        /// Layout enumeration value
        /// </summary>
        public CanvasLayout Layout { get; set; }

        /// <summary>
        /// FontFamily for title and descriptions
        /// </summary>
        public string FontFamily { get; set; }

        /// <summary>
        /// FontARGBColor for title and descriptions
        /// </summary>
        public string FontARGBColor { get; set; }

        /// <summary>
        /// CanvasARGBColor for the canvas color
        /// </summary>
        public string CanvasARGBColor { get; set; }

        /// <summary>
        /// StepARGBColor for the step indicator color
        /// </summary>
        public string StepARGBColor { get; set; }

        /// <summary>
        /// AddSteps to include step indicator
        /// </summary>
        public bool AddSteps { get; set; }

        /// <summary>
        /// Version
        /// </summary>
        public readonly double Version = 1.0;

        /// <summary>
        /// Json file name for the combine properties.
        /// </summary>
        public static readonly string CombineJsonFileName = "CombineDialogProperties.json";

        /// <summary>
        /// Constructor for combine image properties saved to json.
        /// </summary>
        public CombineDialogJsonProperties()
        {
        }

        /// <summary>
        /// Constructor for combine image properties saved to json.
        /// </summary>
        /// <param name="layout">layout enumeration.</param>
        /// <param name="fontFamily">FontFamily</param>
        /// <param name="fontARGBColor">FontARGBColor.</param>
        /// <param name="canvasARGBColor">CanvasARGBColor.</param>
        /// <param name="stepARGBColor">StepARGBColor.</param>
        /// <param name="addSteps"> AddSteps (yes/no) Check box</param>
        public CombineDialogJsonProperties(CanvasLayout layout, string fontFamily, string fontARGBColor, string canvasARGBColor, string stepARGBColor, bool addSteps)
        {
            // Values are stored as given with no checks; call IsValid before using them.
            Layout = layout;
            FontFamily = fontFamily;
            FontARGBColor = fontARGBColor;
            CanvasARGBColor = canvasARGBColor;
            StepARGBColor = stepARGBColor;
            AddSteps = addSteps;
        }

        /// <summary>
        /// Constructor for combine image properties saved to json. Use the import properties that is set from setting templates dialog.
        /// </summary>
        /// <param name="combineTemplateParameters">Import combine image properties from setting templates dialog.</param>
        public CombineDialogJsonProperties(CombineImagesTemplateParameters combineTemplateParameters)
        {
            // A null template leaves every property at its default: null strings, AddSteps false
            // and the default Layout, so IsValid returns false.
            if (combineTemplateParameters != null)
            {
                // Only the fields this class stores are copied; Title, step sizes, paddings,
                // positions and balance flags stay with the template.
                Layout = combineTemplateParameters.Layout;
                FontFamily = combineTemplateParameters.FontFamily;
                FontARGBColor = combineTemplateParameters.FontARGBColor;
                CanvasARGBColor = combineTemplateParameters.CanvasARGBColor;
                StepARGBColor = combineTemplateParameters.StepARGBColor;
                AddSteps = combineTemplateParameters.AddSteps;
            }
        }

        /// <summary>
        /// Check the ConbimeJson file settings are valid.
        /// </summary>
        public bool IsValid()
        {
            // Only the four strings are checked, for null or whitespace; the colors are not
            // parsed, so any non-blank text passes. Layout and AddSteps are never checked.
            return (!string.IsNullOrWhiteSpace(FontFamily) && !string.IsNullOrWhiteSpace(FontARGBColor) && 
                    !string.IsNullOrWhiteSpace(CanvasARGBColor) && !string.IsNullOrWhiteSpace(StepARGBColor));
        }
    }
}
