/*
 * Pairs a blur type with display text; ToString returns that text, or an empty string when it is
 * null.
 */
namespace EditorDotNet.ToolProperties.SmartRedact
{
    public class SmartRedactBlurTypeVm
    {
        public BlurType Type { get; set; }

        public string Description { get; set; }

        public override string ToString()
        {
            return Description ?? string.Empty;
        }
    }
}
