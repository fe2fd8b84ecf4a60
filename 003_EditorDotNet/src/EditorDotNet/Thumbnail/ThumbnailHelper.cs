/*
 * Both public load methods go through Load. The queued one runs it on the thread pool and decodes
 * at the thumbnail width. The synchronous one decodes at full size. A missing file or an image
 * that fails to decode gets the shared broken bitmap, and an .mp4 file gets the video bitmap. The
 * three plain bitmaps are each built once, on first use, and frozen, so the same instances can be
 * handed out from any thread.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EditorDotNet.Thumbnail
{
  /// <summary>
  /// Thumbnails of documents for the editor's dialogs (combine videos, combine images): images are decoded at the
  /// thumbnail size off the UI thread; other documents (videos) get a plain frame.
  /// </summary>
  internal sealed class ThumbnailHelper : IThumbnailHelper
  {
    private static readonly Lazy<BitmapSource> Loading = new Lazy<BitmapSource>(() => Plain(Color.FromRgb(0xE0, 0xE0, 0xE0)));
    private static readonly Lazy<BitmapSource> Broken = new Lazy<BitmapSource>(() => Plain(Color.FromRgb(0xC0, 0x40, 0x40)));
    private static readonly Lazy<BitmapSource> Video = new Lazy<BitmapSource>(() => Plain(Color.FromRgb(0x30, 0x30, 0x30)));

    public Task<BitmapSource> QueueLoadThumbnailForDocument(string documentFileName, int thumbSize)
    {
      return Task.Run(() => Load(documentFileName, thumbSize));
    }

    public BitmapSource GetThumbnailForDocument(string documentFileName)
    {
      // Zero leaves DecodePixelWidth unset in Load, so the image is decoded at its full pixel
      // size.
      return Load(documentFileName, 0);
    }

    public BitmapSource GetLoadingThumbnail() => Loading.Value;

    public BitmapSource GetBrokenThumbnail() => Broken.Value;

    private static BitmapSource Load(string path, int thumbSize)
    {
      if (!File.Exists(path))
      {
        return Broken.Value;
      }

      if (string.Equals(Path.GetExtension(path), ".mp4", StringComparison.OrdinalIgnoreCase))
      {
        return Video.Value;
      }

      try
      {
        var image = new BitmapImage();
        image.BeginInit();
        // OnLoad reads the whole file during EndInit, so the file is not held open afterwards, and
        // decoding errors are thrown inside this try.
        image.CacheOption = BitmapCacheOption.OnLoad;
        image.UriSource = new Uri(Path.GetFullPath(path));
        if (thumbSize > 0)
        {
          // Only the width is set, so WPF keeps the aspect ratio. For example, an 800×600 image
          // with thumbSize 160 decodes to 160×120.
          image.DecodePixelWidth = thumbSize;
        }

        image.EndInit();
        image.Freeze();
        return image;
      }
      catch (Exception e) when (e is NotSupportedException || e is IOException || e is FileFormatException)
      {
        return Broken.Value;
      }
    }

    private static BitmapSource Plain(Color color)
    {
      const int width = 16, height = 9;
      var pixels = new byte[width * height * 4];
      for (var i = 0; i < pixels.Length; i += 4)
      {
        pixels[i] = color.B;
        pixels[i + 1] = color.G;
        pixels[i + 2] = color.R;
        pixels[i + 3] = 0xFF;
      }

      // The stride is four bytes per Bgra32 pixel times the width: 64 bytes for each 16-pixel row.
      var bitmap = BitmapSource.Create(width, height, 96, 96, PixelFormats.Bgra32, null, pixels, width * 4);
      bitmap.Freeze();
      return bitmap;
    }
  }
}
