/*
 * Shows the edit hint at an x, y position, or hides it.
 */
namespace EditorDotNet.CombineImages
{
  public interface ICombineImagesEditHint
  {
    void Show(int x, int y);
    void Hide();
  }
}
