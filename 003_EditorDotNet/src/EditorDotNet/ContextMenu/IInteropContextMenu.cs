using System.Collections.Generic;
using CodeGeneration;

namespace EditorDotNet
{
    /// <summary>The host shows its native menus (tray items, canvas) as WPF context menus through this.</summary>
    [GenerateInteropInterface]
    public interface IInteropContextMenu
    {
        void Show(List<InteropMenuItem> menu, IContextMenuController controller);
    }

    /// <summary>The host's side of a shown context menu: runs the chosen item's command.</summary>
    [GenerateInteropController]
    public interface IContextMenuController
    {
        void Execute(int id);
    }
}
