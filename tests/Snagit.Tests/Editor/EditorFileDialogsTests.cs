/*
 * Drives the delete confirmation and the tray-item rename view model against fakes.
 * DeleteFileDialog builds its message, title and buttons and passes them to an IMessageBoxFactory
 * fake that records each call and returns a chosen value, so the tests read what would be shown.
 * RenameItemDialogVm is checked for name validation and for the path it builds.
 */
using System.Collections.Generic;
using EditorDotNet.DeleteFileDialog;
using EditorDotNet.RenameTrayItem;
using SnagitCommonDotNet.Utilities.MessageBoxes;
using Xunit;
using Res = SnagitCommonDotNetRes.Resources;

namespace Snagit.Tests
{
    /// <summary>The delete / remove-from-library confirmation and the rename of a tray item.</summary>
    public sealed class EditorFileDialogsTests
    {
        [Fact]
        public void DeleteConfirmationSaysWhatHappensToHowManyFiles()
        {
            // The handler returns 1u for every call, and with that answer ShowDeleteDialog reports
            // true.
            var dialog = new DeleteFileDialog(HostFake.Of<IMessageBoxFactory>(out var boxes, (m, a) => 1u));

            Assert.True(dialog.ShowDeleteDialog(1, false, false));
            // Arguments are the file count, whether the files go to the recycle bin, and whether
            // they are only removed from the library; the four calls cover each message variant.
            dialog.ShowDeleteDialog(3, true, false);
            dialog.ShowDeleteDialog(2, false, true);
            dialog.ShowDeleteDialog(4, false, false);

            // Args[0] is the message text: one file uses the fixed single-file message, and larger
            // counts are formatted into the multiple-file templates.
            Assert.Equal(new[] { Res.DeleteFileSingleMessage, string.Format(Res.DeleteFileRecycleMultipleMessage, 3), string.Format(Res.RemoveFromLibraryMultipleMessage, 2), string.Format(Res.DeleteFileMultipleMessage, 4) },
                boxes.Calls.ConvertAll(c => (string)c.Args[0]));
            // The third call, the remove-from-library case, also changes the title.
            Assert.Equal(Res.RemoveFromLibraryDialogTitle, boxes.Calls[2].Args[1]);
            var buttons = (List<ButtonInfo>)boxes.Calls[0].Args[2];
            Assert.Equal(new[] { Res.DeleteFileDialogYes, Res.DeleteFileDialogNo }, buttons.ConvertAll(b => b.Text));
            // The view model gives the single-file recycle message on its own, without a dialog.
            Assert.Equal(Res.DeleteFileRecycleSingleMessage, new DeleteFileVm { NumFiles = 1, RecyclingBin = true }.Message);
        }

        [Fact]
        public void DeleteIsRefusedUnlessYesIsClicked()
        {
            // With the box returning 0u the dialog reports false, so the delete does not go ahead.
            Assert.False(new DeleteFileDialog(HostFake.Of<IMessageBoxFactory>(out _, (m, a) => 0u)).ShowDeleteDialog(1, true, false));
        }

        [Theory]
        [InlineData("Holiday 2026", true)]
        [InlineData("  ", false)]
        [InlineData("a:b", false)]
        [InlineData("what?", false)]
        [InlineData("CON", false)]
        [InlineData("lpt1.notes", false)]
        [InlineData("name.", false)]
        public void RenameAcceptsOnlyNamesAFileCanHave(string name, bool valid)
        {
            // Each rejected case breaks one rule: a blank name, a reserved character, a reserved
            // device name even with an extension after it, or a trailing dot.
            var vm = new RenameItemDialogVm { Extension = ".png", NewName = name };

            Assert.Equal(valid, vm.IsValid);
            // IsValid and ValidationError must agree: an error is present exactly when the name is
            // refused.
            Assert.Equal(valid, vm.ValidationError == null);
        }

        [Fact]
        public void RenameKeepsTheFolderAndTheExtension()
        {
            var vm = new RenameItemDialogVm { Extension = ".snagx", NewName = " New name " };

            // The surrounding spaces are trimmed, the old file's folder is kept and the view
            // model's Extension is appended.
            Assert.Equal(System.IO.Path.Combine("lib", "New name.snagx"), vm.NewFilePath(System.IO.Path.Combine("lib", "Old.snagx")));
            // A 260-character name is refused although every character is allowed, so length is
            // part of the check.
            Assert.False(new RenameItemDialogVm { Extension = ".png", NewName = new string('a', 260) }.IsValid);
        }
    }
}
