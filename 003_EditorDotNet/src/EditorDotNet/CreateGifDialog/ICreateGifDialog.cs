/*
 * Shows the GIF dialog with its initial options and the source width and height, together with the
 * controller that receives the result.
 */
namespace EditorDotNet.CreateGifDialog
{
  using CodeGeneration;

  [GenerateInteropInterface]
  public interface ICreateGifDialog
  {
    void Show(ICreateGifDialogController controller, GifOptimizeType gifType, int frameRate, bool enableDithering, bool fadeToBlack, bool loopingEnabled, double sourceWidth, double sourceHeight);
  }
}
