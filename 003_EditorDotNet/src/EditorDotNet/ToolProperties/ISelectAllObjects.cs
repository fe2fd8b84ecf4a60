/*
 * Select-all state: button and count text, a nullable selection count, current and selected tool
 * modes, and the select-all command.
 */
using System.Windows.Input;
using ToolsManager;

namespace EditorDotNet.ToolProperties
{
  public interface ISelectAllObjects
  {
    void ResetSelections();

    string ButtonText { get; }

    int? SelectionCount { get; set; }

    string SelectionCountText { get; }

    ToolMode CurrentToolMode { get; set; }

    ToolMode SelectedToolMode { get; set; }

    ICommand SelectAllCommand { get; }
  }
}
