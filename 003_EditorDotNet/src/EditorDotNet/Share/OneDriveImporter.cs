using System;
using System.IO;
using System.Threading.Tasks;
using EditorDotNet.TopPanel.Menu;
using EditorDotNet.Utils;
using SnagitCommonDotNet.Utilities;

namespace EditorDotNet.Share
{
    /// <summary>
    /// File ▸ Import from OneDrive: picks images or videos in the user's OneDrive folder (the folder Windows names in
    /// the OneDrive environment variable) and opens them in the editor.
    /// </summary>
    internal sealed class OneDriveImporter : IImporter
    {
        internal const string OneDriveVariable = "OneDrive";
        private const string Filter = "Images and videos|*.png;*.jpg;*.jpeg;*.gif;*.bmp;*.tif;*.tiff;*.snagx;*.mp4|All files|*.*";

        private readonly IEditorMenuController _controller;
        private readonly IParentWindowWrapper _parentWindow;

        public OneDriveImporter(IEditorMenuController controller, IParentWindowWrapper parentWindow)
        {
            _controller = controller;
            _parentWindow = parentWindow;
        }

        /// <summary>The user's OneDrive folder, or null when OneDrive is not set up here.</summary>
        internal static string OneDriveFolder
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable(OneDriveVariable);
                return !string.IsNullOrEmpty(folder) && Directory.Exists(folder) ? folder : null;
            }
        }

        public bool CanImportFromOneDrive() => OneDriveFolder != null;

        public Task ImportFromOneDriveAsync()
        {
            var folder = OneDriveFolder;
            if (folder != null)
            {
                foreach (var file in PickFiles(folder))
                {
                    _controller.OpenFile(file);
                }
            }

            return Task.CompletedTask;
        }

        private string[] PickFiles(string folder)
        {
            using (var dialog = new System.Windows.Forms.OpenFileDialog { InitialDirectory = folder, Multiselect = true, Filter = Filter })
            {
                return dialog.ShowDialog(new System.Windows.Forms.NativeWindow().AssignedTo(_parentWindow.Handle)) == System.Windows.Forms.DialogResult.OK
                    ? dialog.FileNames
                    : new string[0];
            }
        }
    }
}
