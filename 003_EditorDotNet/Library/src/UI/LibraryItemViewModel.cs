using System;
using System.IO;
using WPFCommonViewModel.ViewModel;

namespace Library.UI
{
    /// <summary>One file of the library.</summary>
    public class LibraryItemViewModel : ViewModelBase
    {
        public LibraryItemViewModel(string filePath)
        {
            FilePath = filePath;
            var info = new FileInfo(filePath);
            if (info.Exists)
            {
                Size = info.Length;
                DateCreated = info.CreationTimeUtc.ToFileTimeUtc();
                DateModified = info.LastWriteTimeUtc.ToFileTimeUtc();
            }
        }

        public string FilePath { get; }

        public string FileName => Path.GetFileName(FilePath);

        /// <summary>Length of a video, in milliseconds (0 for images).</summary>
        public double VideoDuration { get; set; }

        /// <summary>Creation time as a Windows file time.</summary>
        public long DateCreated { get; set; }

        /// <summary>Last write time as a Windows file time.</summary>
        public long DateModified { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        /// <summary>Size in bytes.</summary>
        public long Size { get; set; }
    }
}
