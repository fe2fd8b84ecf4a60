/*
 * Plain data holder describing one output document: its path and name, dimensions, file size,
 * media kind flags, duration, whether to clean up the file, and a thumbnail handle.
 */
using System;
using System.Windows;

namespace SnagitCommonDotNet.Outputs
{
    public class DocumentInfo
    {
        public string FilePath { get; set; }
        public Size Dimensions { get; set; }
        public double FileSize { get; set; }
        public bool IsAnimatedGif { get; set; }
        public bool IsImage { get; set; }
        public bool IsVideo { get; set; }
        public int DurationInSeconds { get; set; }
        public bool ShouldCleanupFile { get; set; }
        public IntPtr ThumbnailHandle { get; set; }
        public string DocumentName { get; set; }
    }
}
