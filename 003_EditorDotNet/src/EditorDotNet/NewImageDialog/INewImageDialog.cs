/*
 * Shows the new-image dialog with an initial size and ARGB color.
 */
using CodeGeneration;

namespace EditorDotNet.NewImageDialog
{
  [GenerateInteropInterface]
  public interface INewImageDialog
  {
    void Show( INewImageController controller, int w, int h, int a, int r, int g, int b );
  }
}
