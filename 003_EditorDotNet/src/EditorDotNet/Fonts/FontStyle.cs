namespace EditorDotNet.Fonts
{
    /// <summary>Font style settings of a tool theme.</summary>
    public static class FontStyle
    {
        /// <summary>The emphasis a theme's font is drawn with.</summary>
        public enum EmphasisType
        {
            Regular,
            Bold,
            Italic,
            BoldItalic
        }
    }
}
