/*
 * Contract for a popup shown at an x, y position and hidden.
 */
namespace EditorDotNet.CombineImages.Controls
{
  public interface IAddSectionPopup
  {
    void Show(int x, int y);
    void Hide();
  }
}
