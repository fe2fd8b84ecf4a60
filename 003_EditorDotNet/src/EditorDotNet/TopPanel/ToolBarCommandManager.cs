/*
 * Keeps one command per toolbar command type in a shared instance made on the first call to
 * Instance. The constructor registers a fixed set of RelayCommands, each passing one host menu
 * controller call and its enabled check. Each command gets the controller from the factory on
 * every execute and can-execute, so it works on whatever controller the factory returns at that
 * moment. SetCommand adds or replaces commands, and GetCommand returns null for types never set.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using EditorDotNet.TopPanel.Menu;
using WPFCommonViewModel.Command;
using static TechSmith.DependencyInjection.Dependency;

namespace EditorDotNet.TopPanel
{
    /// <summary>
    /// The commands a toolbar item can run (undo, redo, new image, save, print, ...): each is the host's menu
    /// command of the same name, enabled when the host says so.
    /// </summary>
    public sealed class ToolBarCommandManager
    {
        private static ToolBarCommandManager _instance;
        private readonly Func<IEditorMenuController> _controller;
        private readonly Dictionary<ToolBarCommandType, ICommand> _commands = new Dictionary<ToolBarCommandType, ICommand>();

        /// <summary>
        /// The container is asked only inside the factory, so the controller is resolved when a
        /// command runs or is queried, not when the instance is made.
        /// </summary>
        public static ToolBarCommandManager Instance() =>
            _instance ?? (_instance = new ToolBarCommandManager(() => DependencyContainer.Resolve<IEditorMenuController>()));

        /// <summary>
        /// Takes the controller factory directly instead of going through the container.
        /// </summary>
        internal ToolBarCommandManager(Func<IEditorMenuController> controller)
        {
            _controller = controller;
            Add(ToolBarCommandType.Undo, c => c.EditUndo(), c => c.EditUndoEnabled());
            Add(ToolBarCommandType.Redo, c => c.EditRedo(), c => c.EditRedoEnabled());
            // New Image and Open are always enabled.
            Add(ToolBarCommandType.NewImage, c => c.FileNewImage(), c => true);
            Add(ToolBarCommandType.NewFromClipboard, c => c.FileNewFromClipboard(), c => c.FileNewFromClipboardEnabled());
            Add(ToolBarCommandType.Open, c => c.FileOpen(), c => true);
            Add(ToolBarCommandType.Save, c => c.FileSave(), c => c.FileSaveEnabled());
            // Save As shares Save's enabled check, just as Page Setup below shares Print's.
            Add(ToolBarCommandType.SaveAs, c => c.FileSaveAs(), c => c.FileSaveEnabled());
            Add(ToolBarCommandType.Duplicate, c => c.FileDuplicate(), c => c.FileDuplicateEnabled());
            Add(ToolBarCommandType.DeleteObject, c => c.EditDelete(), c => c.EditDeleteEnabled());
            Add(ToolBarCommandType.DeleteImage, c => c.FileDeleteActiveFiles(), c => c.FileDeleteActiveFilesEnabled());
            Add(ToolBarCommandType.FlattenAll, c => c.EditFlattenAll(), c => c.EditFlattenAllEnabled());
            Add(ToolBarCommandType.AutoTrim, c => c.ImageAutoTrim(), c => c.ImageAutoTrimEnabled());
            Add(ToolBarCommandType.PageSetup, c => c.FilePrintPageSetup(), c => c.FilePrintEnabled());
            Add(ToolBarCommandType.Print, c => c.FilePrintPrint(), c => c.FilePrintEnabled());
        }

        /// <summary>Sets the command of a toolbar command type (e.g. rotate and OCR, which the menu provides).</summary>
        public void SetCommand(ToolBarCommandType commandType, ICommand command) => _commands[commandType] = command;

        /// <summary>
        /// Null for a type with no command.
        /// </summary>
        public ICommand GetCommand(ToolBarCommandType commandType) =>
            _commands.TryGetValue(commandType, out var command) ? command : null;

        /// <summary>
        /// Makes a new item on each call; the item names the command type rather than holding the
        /// command.
        /// </summary>
        public ToolBarItemVm GetToolBarItem(ToolBarCommandType commandType) =>
            new ToolBarItemVm { ItemType = ToolBarItemType.Command, CommandId = commandType };

        private void Add(ToolBarCommandType commandType, Action<IEditorMenuController> execute, Func<IEditorMenuController, bool> canExecute)
        {
            // The factory is called on each execute and each can-execute query, and its result is
            // never stored.
            _commands[commandType] = new RelayCommand(() => execute(_controller()), () => canExecute(_controller()));
        }
    }
}
