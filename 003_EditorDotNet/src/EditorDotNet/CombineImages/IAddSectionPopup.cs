/*
 * Show places the popup at given coordinates; Hide closes it.
 */
namespace EditorDotNet.CombineImages
{
    public interface IAddSectionPopup
    {
        void Show(int x, int y);
        void Hide();
    }
}
