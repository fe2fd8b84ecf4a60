/*
 * Document sizing operations: resizing the image with corner radius, DPI and a commit flag, and
 * resizing the canvas with the image placed by a Direction. It also covers cancelling, a CanResize
 * check, and committing unit, aspect-ratio and resample settings.
 */
using CodeGeneration;
using WPFCommonControls;

namespace EditorDotNet.DocumentSize
{
  [GenerateInteropController]
  public interface IDocumentSizeController
  {
    void ResizeImage(int width, int height, int cornerRadius, int dpi, bool commit);
    void ResizeCanvas(int width, int height, Direction imagePosition);
    void UpdateCornerRadius(int cornerRadius);
    void GetUpdatedSizeParameters();
    void CancelResize();
    bool CanResize();
    void CommitResizeSettings(SizeUnits sizeMetric, bool bKeepAspectRatio, bool bResample);
  }
}
