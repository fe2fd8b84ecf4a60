using System.Linq;
using EditorDotNet.TopPanel;
using EditorDotNet.TopPanel.Menu;
using ToolsManager;
using Xunit;

namespace Snagit.Tests
{
    [Collection(EditorContainerCollection.Name)]
    public class EditorMenuTests
    {
        [Fact]
        public void ToolbarCommandsRunTheHostsMenuCommands()
        {
            var redoEnabled = false;
            var menu = HostFakeMenu(out var host, () => redoEnabled);
            var manager = new ToolBarCommandManager(() => menu);

            var undo = manager.GetToolBarItem(ToolBarCommandType.Undo);
            manager.GetCommand(undo.CommandId).Execute(null);
            manager.GetCommand(ToolBarCommandType.Print).Execute(null);

            Assert.Equal(new[] { "EditUndo", "FilePrintPrint" }, host.Calls.Select(c => c.Method));
            Assert.False(manager.GetCommand(ToolBarCommandType.Redo).CanExecute(null));
            redoEnabled = true;
            Assert.True(manager.GetCommand(ToolBarCommandType.Redo).CanExecute(null));
            Assert.Null(manager.GetCommand(ToolBarCommandType.Ocr)); // the menu sets it
        }

        private static IEditorMenuController HostFakeMenu(out HostFake host, System.Func<bool> redoEnabled) =>
            HostFake.Of<IEditorMenuController>(out host, (m, a) => m.Name == "EditRedoEnabled" ? (object)redoEnabled() : null);

        [Fact]
        public void ToolbarItemsMatchByWhatTheyRun()
        {
            var arrow = new ToolBarItemVm { ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Arrow };
            var output = new ToolBarItemVm { ItemType = ToolBarItemType.Output, OutputId = "{ABC}" };
            var spacer = new ToolBarItemVm { ItemType = ToolBarItemType.Spacer };

            Assert.True(arrow.IsConsistent((ToolBarItemVm)arrow.Clone()));
            Assert.False(arrow.IsConsistent(new ToolBarItemVm { ItemType = ToolBarItemType.Tool, ToolMode = ToolMode.Text }));
            Assert.True(output.IsConsistent(new ToolBarItemVm { ItemType = ToolBarItemType.Output, OutputId = "{abc}" }));
            Assert.False(spacer.IsConsistent(new ToolBarItemVm { ItemType = ToolBarItemType.Spacer }));
            Assert.False(arrow.IsConsistent(null));
        }
    }
}
