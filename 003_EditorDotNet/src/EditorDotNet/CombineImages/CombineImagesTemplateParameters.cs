namespace EditorDotNet.CombineImages
{
    /// <summary>
    /// CombineImages Template Parameters for edit settings.
    /// </summary>
    public class CombineImagesTemplateParameters
    {
        /// <summary>
        /// Layout of combine images.
        /// </summary>
        public CanvasLayout Layout { get; set; }

        /// <summary>
        /// Title from temaplte settings.
        /// </summary>
        public string Title { get; set; }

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
        /// Step width indicator size.
        /// </summary>
        public int StepWidth { get; set; }

        /// <summary>
        /// Step height indicator size.
        /// </summary>
        public int StepHeight { get; set; }

        /// <summary>
        /// Between the border and image padding.
        /// </summary>
        public int Padding { get; set; }

        /// <summary>
        /// Between the image and description padding.
        /// </summary>
        public int DescriptionPadding { get; set; }

        /// <summary>
        /// Where the step indicator is located.
        /// </summary>
        public CombineImagesObjectLocation StepPosition { get; set; }

        /// <summary>
        /// Where the description is located.
        /// </summary>
        public CombineImagesObjectLocation DescriptionPosition { get; set; }

        /// <summary>
        /// Need to balance the horizontal or vertical layoutpanes depending on the combinning type.
        /// </summary>
        public bool BalanceHorizontal { get; set; }

        /// <summary>
        /// Need to balance the vertical layoutpane if necessary. For singl image and multiple image in a horizontal row.
        /// </summary>
        public bool BalanceVertical { get; set; }
    }
}
