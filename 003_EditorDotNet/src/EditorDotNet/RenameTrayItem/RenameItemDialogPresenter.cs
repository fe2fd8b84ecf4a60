using System;
using System.IO;

namespace EditorDotNet.RenameTrayItem
{
    /// <summary>Asks for a tray item's new name in <see cref="RenameItemDialog"/>.</summary>
    internal static class RenameItemDialogPresenter
    {
        /// <summary>The file's new path (same folder and extension), or <paramref name="filePath"/> when the user cancels.</summary>
        public static string Show(string filePath, IntPtr owner)
        {
            var viewModel = new RenameItemDialogVm
            {
                NewName = Path.GetFileNameWithoutExtension(filePath),
                Extension = Path.GetExtension(filePath),
            };
            var dialog = new RenameItemDialog { DataContext = viewModel };
            // Setting DialogResult closes the dialog, so an invalid name closes it with false,
            // which keeps the old path.
            dialog.CreateButton.Click += (s, e) => dialog.DialogResult = viewModel.IsValid;
            // Both a true result and a valid name are needed; otherwise the original path is
            // returned unchanged.
            return dialog.ShowDialog(owner) == true && viewModel.IsValid ? viewModel.NewFilePath(filePath) : filePath;
        }
    }
}
