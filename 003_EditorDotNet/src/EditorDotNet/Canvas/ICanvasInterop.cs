/*
 * Sets the canvas DPI scale and shows or hides its tooltip text.
 */
using CodeGeneration;

namespace EditorDotNet.Canvas
{
  [GenerateInteropInterface]
  public interface ICanvasInterop
  {
    void SetDpiScale(double dpiScale);
    void ShowTooltip(string tooltipText);
    void HideTooltip();
  }
}
