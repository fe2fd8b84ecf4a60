using System.Linq;
using System.Collections.Generic;
using EditorDotNet.TopPanel;
using EditorDotNet.TopPanel.Menu.Debug;
using EditorDotNet;
using EditorDotNet.CombineImages;
using EditorDotNet.Onboarding;
using EditorDotNet.Share;
using EditorDotNet.Utils;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.IdentityIntegration;
using SnagitCommonDotNet.OCR;
using SnagitCommonDotNet.OfflineActivation;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.MessageBoxes;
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
    

        [Fact]
        public void DebugMenuSplitsTheHostsUndoStackAndRunsItsTestActions()
        {
            var container = EditorTestHost.Start();
            var debug = (DebugMenu)container.Resolve<IDebugMenu>();
            var host = (HostFake)System.Runtime.Remoting.RemotingServices.GetRealProxy(container.Resolve<IDebugMenuController>());
            var stack = new List<UndoStackEntry> { new UndoStackEntry { Name = "Arrow" }, new UndoStackEntry { Name = "Crop" }, new UndoStackEntry { Name = "Text" } };

            debug.UpdateUndoStack(stack, 0);
            debug.ViewModel.OpenHdrCaptureCommand.Execute(null);
            debug.ViewModel.SimulatePainterExceptionCommand.Execute(null);

            Assert.False(debug.ShouldUpdateUndoStack()); // no undo stack window open
            Assert.Equal(new[] { "Arrow" }, debug.UndoStack.UndoStack.Select(e => e.Name));
            Assert.Equal(new[] { "Crop", "Text" }, debug.UndoStack.RedoStack.Select(e => e.Name));
            Assert.Equal(new[] { "OpenHdrCapture", "SimulatePainterException" }, host.Calls.Select(c => c.Method));
            Assert.NotEmpty(debug.FeatureSwitches());
        }
    

        [WpfFact] // MenuCommandsProvider holds a RelayCommand<Color>
        public void MenuCommandsReachTheHostWithTheirArguments()
        {
            EditorOnboardingTests.MemoryRegistry(out _, out _);
            var container = TechSmith.DependencyInjection.Dependency.DependencyContainer;
            var menu = HostFake.Of<IEditorMenuController>(out var host, (m, a) => m.Name == "EditAlignLeftEnabled" ? (object)true : null);
            var onboarding = container.Resolve<OnboardingVm>();
            var commands = new MenuCommandsProvider(menu, HostFake.Of<IOcr>(out var ocr), container.Resolve<EditorStateManager>(),
                HostFake.Of<IImporter>(out _), HostFake.Of<ICanvasColorDialog>(out _), HostFake.Of<EditorDotNet.ToolsManager.IToolSwitcher>(out _),
                onboarding, HostFake.Of<ICombineImagesController>(out var combine), HostFake.Of<ITrackerbirdController>(out _),
                HostFake.Of<IParentWindowWrapper>(out _), HostFake.Of<IOrganizeStamps>(out var stamps), HostFake.Of<ITemplateController>(out _),
                HostFake.Of<IOfflineActivation>(out _), HostFake.Of<IRegistrationManager>(out _), HostFake.Of<IFeatureSwitch>(out _),
                HostFake.Of<IMessageBoxFactory>(out _), HostFake.Of<IRedirect>(out _), HostFake.Of<IIdentityService>(out _));

            commands.OpenRecentFileCommand.Execute(new InteropRecentFile { FilePath = @"C:\shots\a.snagx" });
            Assert.True(commands.EditAlignLeftCommand.CanExecute(null));
            commands.EditAlignLeftCommand.Execute(null);
            commands.EditOcrCommand.Execute(null);
            commands.FileCreateImageFromTemplateCommand.Execute(null);
            commands.FileImportStampsCommand.Execute(null);
            commands.ShowLearningCenterCommand.Execute(2);

            Assert.Equal(("OpenFile", @"C:\shots\a.snagx"), (host.Calls[0].Method, host.Calls[0].Args[0]));
            Assert.Equal(new[] { "OpenFile", "EditAlignLeftEnabled", "EditAlignLeft" }, host.Calls.Select(c => c.Method));
            Assert.Equal(new object[] { true, true, false, false }, ocr.Calls.Single().Args);
            Assert.Equal("CombineNewFromTemplate", combine.Calls.Single().Method);
            Assert.Equal("AddStamp", stamps.Calls.Single().Method);
            Assert.Same(onboarding.LearningCenterTabs[2], onboarding.SelectedTab);
            Assert.True(onboarding.IsPopupOpen);
        }
    

        [Fact]
        public void LibraryConversionReportsProgressAndConvertsIconsWhenItFinishes()
        {
            var converter = new EditorDotNet.TopPanel.LibraryConversion.LibraryConverter(
                HostFake.Of<EditorDotNet.TopPanel.LibraryConversion.ILibraryConverterInterop>(out _), HostFake.Of<IRedirect>(out _),
                HostFake.Of<EditorDotNet.TopPanel.LibraryConversion.ILibraryIconConverter>(out var icons), () => null);

            converter.UpdateDataStorePathForRestore(@"D:\restore");
            converter.OnProgressChanged(new EditorDotNet.TopPanel.LibraryConversion.LibraryConvertProgressEventArgs { Completed = 3, Total = 10 });
            converter.OnConversionStopped(cancelled: true);
            Assert.Equal(EditorDotNet.TopPanel.LibraryConversion.LibraryConversionState.ReadyToConvert, converter.BannerViewModel.State);
            Assert.Empty(icons.Calls);

            converter.OnConversionStopped(cancelled: false);
            Assert.Equal((3, 10), (converter.Progress.CompletedItems, converter.Progress.TotalItems));
            Assert.Equal(EditorDotNet.TopPanel.LibraryConversion.LibraryConversionState.Complete, converter.BannerViewModel.State);
            Assert.Equal(@"D:\restore", icons.Calls.Single().Args[0]);
        }
    }
}
