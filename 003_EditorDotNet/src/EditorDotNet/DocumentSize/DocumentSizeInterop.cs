using CodeGeneration;

namespace EditorDotNet.DocumentSize
{
  [GenerateInteropInterface]
  public interface IDocumentSizeInterop
  {
    void HideDimensions();

    /// <summary>
    /// Sets the document's width and height in pixels.
    /// </summary>
    /// <param name="width"></param>
    /// <param name="height"></param>
    void SetDocDimensions(int width, int height);

    void SetCornerRadius(int cornerRadius);
    void UpdateSizeParameters(SizeUnits sizeUnits, int dpi, bool bKeepAspectRatio, bool bResample);
  }
}
