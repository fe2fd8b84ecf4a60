/*
 * Updates the smart redact pane: found items, progress, visibility, blur type and color.
 */
using CodeGeneration;
using EditorDotNet.ToolProperties.SmartRedact;
using System.Collections.Generic;

namespace EditorDotNet.ToolProperties.Document
{
  [GenerateInteropInterface()]
  public interface IDocumentPropertiesInterop
  {
    void SetSmartRedactEnabled(List<SmartRedactCategoryItem> foundItems);
    void SetSmartRedactInProgress(bool inprogress);
    void SetSmartRedactPaneVisible(bool visible);
    void SetSmartRedactBlurType(BlurType type);
    /// <summary>
    /// Takes the color as separate alpha, red, green and blue ints, the same form the controller's
    /// color callback uses.
    /// </summary>
    void SetSmartRedactColor(int a, int r, int g, int b);
  }
}
