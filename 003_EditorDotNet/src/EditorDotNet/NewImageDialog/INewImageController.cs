/*
 * Creates a new image from a width, a height and ARGB color components.
 */
using CodeGeneration;

namespace EditorDotNet.NewImageDialog
{
  [GenerateInteropController]
  public interface INewImageController
  {
    void CreateNewImage( int w, int h, int a, int r, int g, int b, bool setDefaults = true );
  }
}
