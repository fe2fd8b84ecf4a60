/*
 * Tests of TrayManager and its TrayViewModel with host calls faked. Start gives each test a
 * temporary directory and builds the container with Answer behind every fake. It overrides the
 * registry, message boxes, dispatcher, combine-videos service, library store and other
 * dependencies, sets the maximum item count, then resolves the tray. It also checks that one
 * TrayManager serves as tray interop, open-library-file handler and tooltip builder. The tray
 * controller fake records CloseItem, CloseItems and AddItem calls, and tests read those
 * recordings. QueuedDispatcher holds work the tray posts to the UI thread until a test runs it.
 * The files are real, written under the directory that Dispose deletes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting;
using System.Windows.Threading;
using EditorDotNet.BottomPanel.Tray;
using SnagitCommonDotNet.FeatureSwitch;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Settings;
using SnagitCommonDotNet.Trackerbird;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using SnagitCommonDotNet.Utilities.Wrappers;
using Xunit;

namespace Snagit.Tests
{
    /// <summary>The tray of open files (TrayManager over TrayViewModel), the host's tray controller faked.</summary>
    [Collection(EditorContainerCollection.Name)]
    public sealed class EditorTrayTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance per test, so each test gets its own directory name.
        /// </summary>
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "tray-" + Guid.NewGuid().ToString("N"));
        private readonly QueuedDispatcher _dispatcher = new QueuedDispatcher();
        /// <summary>
        /// Answer to every message box; No is what keeps pinned items open when closing all.
        /// </summary>
        private MessageBoxResponse _pinnedAnswer = MessageBoxResponse.No;
        /// <summary>
        /// Set by Start so tests can read the calls the tray made.
        /// </summary>
        private HostFake _controller;
        private HostFake _combineVideos;
        private HostFake _registry;

        public void Dispose() => Directory.Delete(_dir, true);

        /// <summary>
        /// GetValue answers only BoolItem keys: true for MessageBoxShowNumber and false for the
        /// others. Any other call falls through to EnumsByName.
        /// </summary>
        private object Answer(MethodInfo method, object[] args)
        {
            switch (method.Name)
            {
                case "GetFormattedFileSize": return "1 KB";
                case "GetFormattedCreationDate": return "today";
                case "ShowMessageBox": return new ShowMessageResult(_pinnedAnswer, false);
                case "GetValue" when args[0] is BoolItem item: return item == BoolItem.MessageBoxShowNumber;
                default: return HostFake.EnumsByName(method, args);
            }
        }

        private TrayManager Start(int maxItems = 10)
        {
            Directory.CreateDirectory(_dir);
            // Answer is the fallback for every faked controller, so the formatting calls the
            // tooltip makes get "1 KB" and "today".
            var container = EditorTestHost.Start(Answer);
            container.RegisterInstance(HostFake.Of<IRegistryConfig>(out _registry, Answer));
            container.RegisterInstance(HostFake.Of<IMessageBoxFactory>(out _, Answer));
            container.RegisterInstance(HostFake.Of<IFeatureSwitch>(out _));
            container.RegisterInstance(HostFake.Of<ITrackerbirdController>(out _));
            // Posted work is stored in Queued instead of running.
            container.RegisterInstance<IDispatcher>(_dispatcher);
            container.RegisterInstance(HostFake.Of<EditorDotNet.DetailsView.IDetailsView>(out _));
            container.RegisterInstance(HostFake.Of<EditorDotNet.CombineVideos.ICombineVideos>(out _combineVideos));
            container.RegisterInstance(HostFake.Of<EditorDotNet.Commands.ICommandHistory>(out _));
            // The library store is rooted at _dir/moved, where the move test recreates its files.
            container.RegisterInstance<Library.ILibraryStore>(new Library.LibraryStore(Path.Combine(_dir, "moved"), new WindowsSearch.SearchIndex()));
            // Set before the tray is resolved.
            container.Resolve<IAppSettingsProvider>().Settings.TrayMaxItemCount = maxItems;
            var tray = (TrayManager)container.Resolve<ITrayInterop>();
            Assert.Same(tray, container.Resolve<Library.Moving.IOpenLibraryFileHandler>());
            Assert.Same(tray, container.Resolve<ITrayToolTipBuilder>());
            // GetRealProxy recovers the HostFake behind the transparent proxy registered by
            // EditorTestHost.Start.
            _controller = (HostFake)RemotingServices.GetRealProxy(container.Resolve<ITrayController>());
            return tray;
        }

        /// <summary>
        /// Writes the name as content so the path exists on disk.
        /// </summary>
        private string File(string name)
        {
            var path = Path.Combine(_dir, name);
            System.IO.File.WriteAllText(path, name);
            return path;
        }

        /// <summary>
        /// Adds an existing item whose time is hoursAgo hours in the past, written in invariant
        /// culture. For example, 5 gives now minus 5 hours.
        /// </summary>
        private void AddOld(TrayManager tray, string name, int hoursAgo, bool pinned = false) =>
            tray.AddOldItemToTray(File(name), false, TrayItemType.Image, DateTime.Now.AddHours(-hoursAgo).ToString(System.Globalization.CultureInfo.InvariantCulture), pinned);

        /// <summary>
        /// File names of CloseItem calls, in the order they were made.
        /// </summary>
        private List<string> Closed() => _controller.Calls.Where(c => c.Method == "CloseItem").Select(c => Path.GetFileName((string)c.Args[0])).ToList();

        [Fact]
        public void AddingBeyondTheMaximumClosesTheOldestUnpinnedItems()
        {
            // Four items against a maximum of 2: pinned (10 h), old (5 h), older (8 h) and new.
            // The two oldest unpinned items close, oldest first. The pinned one stays although it
            // is oldest, and the new one stays.
            var tray = Start(maxItems: 2);
            AddOld(tray, "pinned.png", 10, pinned: true);
            AddOld(tray, "old.png", 5);
            AddOld(tray, "older.png", 8);
            tray.AddNewItemToTray(File("new.png"), false, TrayItemType.Image, -1, false);

            tray.AutoCloseItems(ignoreInteractionTime: false);

            Assert.Equal(new[] { "older.png", "old.png" }, Closed());
        }

        [Fact]
        public void PinnedItemsGoFirstAndSurviveClosingAllWhenTheUserSaysNo()
        {
            var tray = Start();
            AddOld(tray, "a.png", 1);
            AddOld(tray, "b.png", 1);
            // Pinning moves b ahead of a.
            tray.PinItem(Path.Combine(_dir, "b.png"), true);

            // The message box answers No, so only unpinned items are passed to CloseItems.
            tray.Model.CloseAllItemsCommand.Execute(null);

            Assert.Equal(new[] { "b.png", "a.png" }, tray.Model.Items.Select(i => i.FileNameWithExtension));
            var closed = (List<TrayItemInterop>)_controller.Calls.Single(c => c.Method == "CloseItems").Args[0];
            Assert.Equal(new[] { "a.png" }, closed.Select(i => Path.GetFileName(i.FilePath)));
        }

        [Fact]
        public void MoveTooltipAndThumbnailSize()
        {
            var tray = Start();
            AddOld(tray, "a.png", 1);
            AddOld(tray, "b.png", 1);
            AddOld(tray, "c.png", 1);

            // MoveItem returns the new index (0), or -1 for a path not in the tray; moving c to
            // the front gives c, a, b.
            Assert.Equal(0, tray.MoveItem(Path.Combine(_dir, "c.png"), 0));
            Assert.Equal(-1, tray.MoveItem(Path.Combine(_dir, "none.png"), 0));
            Assert.Equal(new[] { "c", "a", "b" }, tray.Model.Items.Select(i => i.FileName));

            // After the move, index 1 holds a.
            var item = tray.Model.Items[1];
            tray.UpdateDimensions(item.FilePath, 640, 480);
            // Newlines are normalised so the expected text holds on any platform.
            Assert.Equal("Name: a.png\nSize: 1 KB\nDate: today\nDimensions: 640 x 480", tray.GetToolTip(item).Replace(Environment.NewLine, "\n"));

            // Large maps to 320 by 180 and is saved to the registry as an int.
            tray.Model.SetThumbnailSizeCommand.Execute(TrayThumbnailSize.Large);
            Assert.Equal(new System.Windows.Size(320, 180), tray.GetTrayItemSize());
            Assert.Contains(_registry.Calls, c => c.Method == "SetValue" && Equals(c.Args[0], IntItem.TrayThumbSize) && Equals(c.Args[1], (int)TrayThumbnailSize.Large));
        }

        [Fact]
        public void SelectsAddsCombinedVideosAndRestoresItemsAfterALibraryMove()
        {
            var tray = Start();
            AddOld(tray, "a.png", 1);
            AddOld(tray, "b.snagx", 1);

            // Index 1 is b; the failed path lookup below returns false and leaves b selected.
            Assert.True(tray.SelectItemByIndex(1));
            Assert.False(tray.SelectItemWithPath(Path.Combine(_dir, "none.png")));
            Assert.Equal(new[] { "b" }, tray.Model.SelectedItems.Select(i => i.FileName));

            // The tray subscribed to CombineVideosCompleted, so the fake recorded
            // add_CombineVideosCompleted with the handler; the test raises the event by calling
            // that handler.
            var completed = (EventHandler<EditorDotNet.CombineVideos.CombineVideosResultEventArgs>)_combineVideos.Calls.Single(c => c.Method == "add_CombineVideosCompleted").Args[0];
            completed(null, new EditorDotNet.CombineVideos.CombineVideosResultEventArgs(EditorDotNet.CombineVideos.CombineVideosStatus.Completed, "video.mp4"));
            // The handler only queues work; running the last queued delegate is what sends
            // AddItem.
            _dispatcher.Queued.Last().DynamicInvoke();
            Assert.Contains(_controller.Calls, c => c.Method == "AddItem" && (string)c.Args[0] == "video.mp4");

            // After PrepareLibraryMove, the files are recreated under moved. RestoreSavedTrayItems
            // then appends items pointing there after the two existing ones, hence Skip(2).
            Assert.True(tray.PrepareLibraryMove());
            Directory.CreateDirectory(Path.Combine(_dir, "moved"));
            System.IO.File.WriteAllText(Path.Combine(_dir, "moved", "a.png"), "a");
            System.IO.File.WriteAllText(Path.Combine(_dir, "moved", "b.snagx"), "b");
            tray.RestoreSavedTrayItems(_dir);

            Assert.Equal(new[] { "a.png", "b.snagx" }, tray.Model.Items.Skip(2).Select(i => Path.GetFileName(i.FilePath)));
            Assert.All(tray.Model.Items.Skip(2), i => Assert.Equal(Path.Combine(_dir, "moved"), Path.GetDirectoryName(i.FilePath)));
        }

        [Fact]
        public void TheRightClickedItemIsWhatTheMenuActsOnAndAnItemsButtonsTakeTheirItem()
        {
            var tray = Start();
            AddOld(tray, "a.png", 1);
            AddOld(tray, "b.png", 1, pinned: true);
            // The pinned b sorts first, so Items[0] is b and Items[1] is a.
            var (b, a) = (tray.Model.Items[0], tray.Model.Items[1]);
            tray.SelectItemWithPath(a.FilePath);

            // The right-clicked b overrides the selected a. Pin cannot run because b is already
            // pinned, and Unpin acts on b.
            tray.Model.SelectForContextMenu(b);
            Assert.False(tray.Model.PinSelectedItemCommand.CanExecute(null));
            tray.Model.UnpinSelectedItemCommand.Execute(null);
            Assert.False(b.IsPinned);
            tray.Model.ClearContextMenuSelection();

            // Item buttons take their item as parameter, not the selection.
            tray.Model.TogglePinButton.Execute(a);
            tray.Model.CloseItemCommand.Execute(b);
            Assert.True(a.IsPinned);
            Assert.Equal(new[] { "b.png" }, Closed());
        }

        [Fact]
        public void TheMenuTextsFollowPinsAndTheSelection()
        {
            var tray = Start();
            AddOld(tray, "a.png", 1);
            AddOld(tray, "b.png", 1);
            var raised = new List<string>();
            tray.Model.PropertyChanged += (s, e) => raised.Add(e.PropertyName);

            // Pinning raises ShowCloseAllButPinned.
            tray.PinItem(Path.Combine(_dir, "a.png"), true);
            Assert.Contains(nameof(TrayViewModel.ShowCloseAllButPinned), raised);

            raised.Clear();
            // Selecting two items switches the pin text to its plural form.
            tray.SelectMultipleItems(new List<string> { Path.Combine(_dir, "a.png"), Path.Combine(_dir, "b.png") });
            Assert.Contains(nameof(TrayViewModel.MenuPinText), raised);
            Assert.Equal(SnagitCommonDotNetRes.Resources.MenuPinItemsText, tray.Model.MenuPinText);

            raised.Clear();
            // a was pinned and sorts first, so Items[1] is b; right-clicking one item gives the
            // singular unpin text.
            tray.Model.SelectForContextMenu(tray.Model.Items[1]);
            Assert.Contains(nameof(TrayViewModel.MenuUnpinText), raised);
            Assert.Equal(SnagitCommonDotNetRes.Resources.MenuUnpinItemText, tray.Model.MenuUnpinText);
        }

        /// <summary>Keeps what the tray queues on the UI thread; a test runs it when it wants.</summary>
        private sealed class QueuedDispatcher : IDispatcher
        {
            /// <summary>
            /// Delegates in the order they were posted.
            /// </summary>
            public List<Delegate> Queued { get; } = new List<Delegate>();

            public DispatcherOperation BeginInvoke(Delegate method) { Queued.Add(method); return null; }

            /// <summary>
            /// Priority and arguments are dropped, so a queued delegate is later run with
            /// DynamicInvoke() and no arguments.
            /// </summary>
            public DispatcherOperation BeginInvoke(Delegate method, DispatcherPriority priority, params object[] args) => BeginInvoke(method);

            public DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method, object arg, params object[] args) => BeginInvoke(method);
        }
    }
}
