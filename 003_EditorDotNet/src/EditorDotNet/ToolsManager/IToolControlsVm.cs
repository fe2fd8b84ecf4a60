using System.Collections.Generic;
using System.Collections.ObjectModel;
using EditorDotNet.TopPanel;
using ToolsManager;

namespace EditorDotNet.ToolsManager
{
  public interface IToolControlsVm
  {
    ObservableCollection<ToolBarItemVm> ToolBarItems { get; }

    // Contains tools which are not shown in the main toolbar,
    // only contained in the extra tools dialog
    ObservableCollection<ToolBarItemVm> ExtraTools { get; }

    ToolBarItemVm MoreItem { get; set; }
    bool IsMoreItemVisible { get; set; }
    bool ReplaceMoreWithEdit { get; set; }
    bool ExcludeMoreItem { get; set; }
    PaintPropertiesVm GetToolProperties(ToolMode mode);
    Dictionary<ToolMode, PaintPropertiesVm> GetAllToolProperties();
  }
}
