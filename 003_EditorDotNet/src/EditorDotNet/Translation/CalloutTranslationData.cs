/*
 * One parsed translation unit: its id, source text, target text with and without inline markup,
 * and target state.
 */
namespace EditorDotNet.Translation
{
    public class CalloutTranslationData
    {
        public string Guid { get; set; }
        public string Source { get; set; }
        public string Target { get; set; }
        public string TargetWithInlineElements { get; set; }

        public TargetState TargetState;
    }
}
