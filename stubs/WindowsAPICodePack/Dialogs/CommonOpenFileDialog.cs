// Stand-in for Microsoft.WindowsAPICodePack.Dialogs.CommonOpenFileDialog (package not served): the common open dialog,
// picking files or (IsFolderPicker) a folder, shown through the Windows Forms dialogs.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        None = 0,
        Ok = 1,
        Cancel = 2
    }

    public class CommonOpenFileDialog : IDisposable
    {
        private List<string> _fileNames = new List<string>();

        public string Title { get; set; }
        public bool IsFolderPicker { get; set; }
        public bool Multiselect { get; set; }
        public string InitialDirectory { get; set; }

        /// <summary>The file or folder chosen (the first when several were).</summary>
        public string FileName => _fileNames.FirstOrDefault();

        /// <summary>
        /// Before an OK close or after a cancel, this gives the empty or previous list, and
        /// FileName gives the first of several; the Code Pack throws InvalidOperationException in
        /// those cases.
        /// </summary>
        public IEnumerable<string> FileNames => _fileNames;

        public CommonFileDialogResult ShowDialog()
        {
            if (IsFolderPicker)
            {
                using (var dialog = new FolderBrowserDialog { SelectedPath = InitialDirectory ?? string.Empty, Description = Title ?? string.Empty })
                {
                    return Result(dialog.ShowDialog(), () => new[] { dialog.SelectedPath });
                }
            }

            using (var files = new OpenFileDialog { Multiselect = Multiselect, InitialDirectory = InitialDirectory ?? string.Empty, Title = Title ?? string.Empty })
            {
                return Result(files.ShowDialog(), () => files.FileNames);
            }
        }

        public void Dispose()
        {
        }

        private CommonFileDialogResult Result(DialogResult result, Func<string[]> chosen)
        {
            if (result != DialogResult.OK)
            {
                return CommonFileDialogResult.Cancel;
            }

            _fileNames = chosen().ToList();
            return CommonFileDialogResult.Ok;
        }
    }
}
