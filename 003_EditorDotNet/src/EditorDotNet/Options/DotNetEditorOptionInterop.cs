/*
 * Puts editor options behind an interface whose one implementation passes them straight to the
 * static EditorOptions.SetOptions.
 */
namespace EditorDotNet.Options
{
    public interface IEditorOptionsInterop
    {
        void SetEditorOptions(EditorOptions options);
    }

    public class DotNetEditorOptions : IEditorOptionsInterop
    {
        public void SetEditorOptions(EditorOptions options)
        {
            EditorOptions.SetOptions(options);
        }
    }
}
