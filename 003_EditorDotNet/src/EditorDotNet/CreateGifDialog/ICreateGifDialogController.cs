/*
 * Receives the chosen GIF options, including the new width and height, and opens GIF help.
 */
namespace EditorDotNet.CreateGifDialog
{
  using CodeGeneration;

  [GenerateInteropController]
  public interface ICreateGifDialogController
  {
    void CreateGifOptions(GifOptimizeType gifType, int frameRate, bool enableDithering, bool fadeToBlack, bool loopingEnabled, double newWidth, double newHeight);
    void HelpGif();
  }
}
