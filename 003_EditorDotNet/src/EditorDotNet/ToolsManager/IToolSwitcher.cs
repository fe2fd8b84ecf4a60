/*
 * Switches the current tool mode; the global-property sync and panel switch flags both default to
 * true.
 */
using ToolsManager;

namespace EditorDotNet.ToolsManager
{
  public interface IToolSwitcher
  {
    void SwitchToToolMode(ToolMode toolMode,
                          bool syncGlobalProps = true,
                          bool switchPanels = true);


    ToolMode CurrentToolMode { get; }
  }
}
