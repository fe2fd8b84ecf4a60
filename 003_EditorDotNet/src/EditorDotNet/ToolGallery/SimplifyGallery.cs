/*
 * Fills a quickstyle list with one simplify style per file in the given folder, sorted by file
 * name. It then asks the controller, on a thread-pool task, for a bitmap of each file drawn in the
 * first palette colour. Each thumbnail that arrives is copied into its style, its GDI handle is
 * deleted, and SimplifyThumbnailLoaded is raised for it. GetSimplifyGallery returns the list last
 * passed to LoadGalleryAsync, or null before any load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using SnagitCommonDotNet;
using SnagitCommonDotNet.Utilities.Wrappers;
using TechSmith.Win32;
using ToolsManager;
using WPFCommonControls;

namespace EditorDotNet.ToolGallery
{
    /// <summary>
    /// The simplify tool's gallery: one quickstyle per shape file in the Simplify folder beside the program, with thumbnails
    /// the host draws in the first palette colour (IToolGalleryController.GetSimplifyThumbnail), loaded in the background.
    /// </summary>
    public sealed class SimplifyGallery : ISimplifyGallery
    {
        private static readonly Size ThumbnailSize = new Size(32, 32);
        private readonly IToolGalleryController _controller;
        private readonly IDirectory _directory;
        private QuickstyleListVm _gallery;

        public SimplifyGallery(IToolGalleryController controller, IDirectory directory)
        {
            _controller = controller;
            _directory = directory;
        }

        public event EventHandler<SimplifyThumbnailEventArgs> SimplifyThumbnailLoaded;

        public ObservableCollection<PaintPropertiesVm> GetSimplifyGallery() => _gallery?.Quickstyles;

        public Task LoadGalleryAsync(QuickstyleListVm gallery, string folder, List<ColorVm> colors)
        {
            // The gallery is remembered and cleared before the folder check. After a load from a
            // missing folder, GetSimplifyGallery therefore returns an empty list, not null.
            _gallery = gallery;
            gallery.Quickstyles.Clear();
            if (string.IsNullOrEmpty(folder) || !_directory.Exists(folder))
            {
                return Task.CompletedTask;
            }

            var styles = _directory.GetFiles(folder, "*")
                                   .OrderBy(Path.GetFileName, StringComparer.OrdinalIgnoreCase)
                                   .Select(file => new PaintPropertiesVm { ToolMode = ToolMode.SimplifiedUI, SimplifyFile = file, SimplifyFolder = folder })
                                   .ToList();
            // Styles are added to the observable collection on the calling thread. The background
            // loop only walks the local list.
            styles.ForEach(gallery.Quickstyles.Add);

            // A null or empty colour list falls back to a default InteropColor.
            var color = colors?.FirstOrDefault() is ColorVm first ? new InteropColor(first.Color) : new InteropColor();
            return Task.Run(() =>
            {
                foreach (var style in styles)
                {
                    var thumbnail = _controller.GetSimplifyThumbnail(style.SimplifyFile, color, ThumbnailSize);
                    // A zero handle means no thumbnail for that file. The style keeps none, and no
                    // event is raised for it.
                    if (thumbnail == IntPtr.Zero)
                    {
                        continue;
                    }

                    style.SetThumbnail(thumbnail);
                    // The handle is deleted as soon as SetThumbnail returns, so the style can only
                    // rely on what it took from the handle during that call.
                    GDI32.DeleteObject(thumbnail);
                    // This runs on the thread-pool thread, so handlers that touch UI elements must
                    // marshal to the dispatcher themselves.
                    SimplifyThumbnailLoaded?.Invoke(this, new SimplifyThumbnailEventArgs(style));
                }
            });
        }
    }
}
