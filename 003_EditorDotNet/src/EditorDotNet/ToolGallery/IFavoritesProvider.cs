/*
 * Reads, adds and removes favorite quick styles, with a separate removal for stamps, and saves
 * favorites asynchronously.
 */
using System.Threading.Tasks;

namespace EditorDotNet.ToolGallery
{
  public interface IFavoritesProvider
  {
    QuickstyleListVm GetFavorites();
    void AddFavorite(PaintPropertiesVm quickstyle);
    void RemoveFavorite(PaintPropertiesVm quickstyle, QuickstyleListVm gallery);
    void RemoveStampFavorite(PaintPropertiesVm quickstyle, StampListVm stampGallery);
    Task SaveFavoritesAsync();
  }
}
