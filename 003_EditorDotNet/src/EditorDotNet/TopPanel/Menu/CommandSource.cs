/*
 * Identifies which UI element issued a command: a menu, a toolbar button or a tray button.
 */
using CodeGeneration;

namespace EditorDotNet.TopPanel.Menu
{
    [GenerateInteropDataObject]
    public enum CommandSource
    {
        Menu,
        ToolbarButton,
        TrayButton
    }
}
