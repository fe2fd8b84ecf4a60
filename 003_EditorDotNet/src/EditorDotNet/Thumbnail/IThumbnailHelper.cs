/*
 * Supplies WPF BitmapSource thumbnails for documents, either queued and awaited through a Task or
 * returned directly, plus separate loading and broken images.
 */
using System.Threading.Tasks;
using System.Windows.Media.Imaging;

namespace EditorDotNet.Thumbnail
{
  public interface IThumbnailHelper
  {
    Task<BitmapSource> QueueLoadThumbnailForDocument(string documentFileName, int thumbSize);
    BitmapSource GetThumbnailForDocument(string documentFileName);
    BitmapSource GetLoadingThumbnail();
    BitmapSource GetBrokenThumbnail();
  }
}
