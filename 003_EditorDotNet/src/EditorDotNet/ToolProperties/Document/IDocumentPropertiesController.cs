/*
 * Receives smart redact actions: enable, clear, done, category toggles, blur type and ARGB color
 * changes.
 */
using CodeGeneration;
using EditorDotNet.ToolProperties.SmartRedact;
using System.Collections.Generic;
using WPFCommonControls;

namespace EditorDotNet.ToolProperties.Document
{
  [GenerateInteropController]
  public interface IDocumentPropertiesController
  {
    void OnSmartRedactEnabled();
    void OnSmartRedactClear();
    void OnSmartRedactDone();
    /// <summary>
    /// The toggled category arrives with its new state and with the full list of enabled
    /// categories.
    /// </summary>
    void OnSmartRedactTogglesUpdated(SmartRedactCategory category, bool enable, List<SmartRedactCategory> enabledCategories);
    void OnSmartRedactTypeChanged(BlurType type);
    void OnSmartRedactColorChanged(int a, int r, int g, int b, bool shouldCommit);
  }
}
