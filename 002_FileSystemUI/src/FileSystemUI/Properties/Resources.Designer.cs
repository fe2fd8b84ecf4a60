namespace FileSystemUI.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx
    /// </summary>
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;
        private static System.Globalization.CultureInfo resourceCulture;

        internal static System.Resources.ResourceManager ResourceManager =>
            resourceMan ?? (resourceMan = new System.Resources.ResourceManager("FileSystemUI.Properties.Resources", typeof(Resources).Assembly));

        internal static System.Globalization.CultureInfo Culture
        {
            get => resourceCulture;
            set => resourceCulture = value;
        }

        internal static System.Drawing.Bitmap DriveFolderIcon => (System.Drawing.Bitmap)ResourceManager.GetObject("DriveFolderIcon", resourceCulture);

        internal static System.Drawing.Bitmap GenericFolderIcon => (System.Drawing.Bitmap)ResourceManager.GetObject("GenericFolderIcon", resourceCulture);

        internal static System.Drawing.Bitmap DriveSharedFolderIcon => (System.Drawing.Bitmap)ResourceManager.GetObject("DriveSharedFolderIcon", resourceCulture);

        internal static System.Drawing.Bitmap DriveImageIcon => (System.Drawing.Bitmap)ResourceManager.GetObject("DriveImageIcon", resourceCulture);

        internal static System.Drawing.Bitmap DriveVideoIcon => (System.Drawing.Bitmap)ResourceManager.GetObject("DriveVideoIcon", resourceCulture);

        internal static System.Drawing.Bitmap DriveAudioIcon => (System.Drawing.Bitmap)ResourceManager.GetObject("DriveAudioIcon", resourceCulture);

        internal static System.Drawing.Bitmap DriveGenericIcon => (System.Drawing.Bitmap)ResourceManager.GetObject("DriveGenericIcon", resourceCulture);

        internal static System.Drawing.Bitmap LoadingIcon => (System.Drawing.Bitmap)ResourceManager.GetObject("LoadingIcon", resourceCulture);
    }
}
