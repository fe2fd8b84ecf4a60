/*
 * Enums that classify toolbar entries by kind and name the commands a toolbar command item can
 * run.
 */
using System;

namespace EditorDotNet.TopPanel
{
    public enum ToolBarItemType
    {
        Tool,
        Effect,
        Output,
        Command,
        Spacer,
        EditMore,
        Share,
        /// <summary>
        /// CommandItem is an alias with the same underlying value as Command, so the two compare
        /// equal and ToString may give either name.
        /// </summary>
        CommandItem = Command
    }

    public enum ToolBarCommandType
    {
        /// <summary>
        /// None is the first member and therefore the default value, zero.
        /// </summary>
        None,
        // History commands
        Undo,
        Redo,
        // File commands
        NewImage,
        NewFromClipboard,
        Open,
        Save,
        SaveAs,
        Duplicate,
        // Object commands
        DeleteObject,
        // Image commands
        DeleteImage,
        FlattenAll,
        RotateImage,
        AutoTrim,
        // Print commands
        PageSetup,
        Print,

        //Help commands
        Ocr
    }
}
