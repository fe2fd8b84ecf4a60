/*
 * Loads a simplify gallery asynchronously from a folder and a color list. It exposes the gallery's
 * styles as an observable collection and raises an event as thumbnails load.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using WPFCommonControls;

namespace EditorDotNet.ToolGallery
{
  public interface ISimplifyGallery
  {
    event EventHandler<SimplifyThumbnailEventArgs> SimplifyThumbnailLoaded;

    Task LoadGalleryAsync(
      QuickstyleListVm gallery,
      string folder,
      List<ColorVm> colors);

    ObservableCollection<PaintPropertiesVm> GetSimplifyGallery();
  }
}
