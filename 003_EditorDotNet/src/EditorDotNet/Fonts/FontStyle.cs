namespace EditorDotNet.Fonts
{
    /// <summary>The style a tool theme gives its font (ToolThemeDataVm.FontEmphasis).</summary>
    public static class FontStyle
    {
        /// <summary>
        /// Members take implicit values 0 to 3 in this order, Regular through BoldItalic.
        /// </summary>
        public enum EmphasisType
        {
            Regular,
            Bold,
            Italic,
            BoldItalic
        }
    }
}
