/*
 * Keeps one quickstyle gallery per tool mode, creates each gallery on first request, and shares it
 * with every caller. The constructor fills the eraser, blur and cut-out galleries with stock
 * entries and stores the favorites provider's list under the Favorites mode. A new style is added
 * only when no consistent style is already in its gallery, and the add raises QuickstyleAdded; a
 * removal raises QuickstyleDeleted. Favorite flags are recomputed by clearing them across the tool
 * and stamp galleries and then marking each style that is consistent with a stored favorite.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using EditorDotNet.ToolGallery;
using EditorDotNet.ToolProperties;
using SnagitCommonDotNet.Utilities;
using ToolsManager;
using WPFCommonControls;

namespace EditorDotNet
{
    public sealed class QuickstyleProvider : IQuickstyleProvider
    {
        #region Member Functions

        public event EventHandler<QuickstyleAddedEventArgs> QuickstyleAdded;
        public event EventHandler<GalleryEventArgs> QuickstyleDeleted;

        public QuickstyleProvider(IFavoritesProvider favoritesProvider,
                                  IStampGallery stampGallery,
                                  ISimplifyGallery simplifyGallery,
                                  IParentWindowWrapper parentWindow)
        {
            _favoritesProvider = favoritesProvider;
            _stampGallery = stampGallery;
            _simplifyGallery = simplifyGallery;

            // Only a real close sets the flag; while the window is just running in the background,
            // Simplify galleries can still load, and nothing here clears the flag again.
            parentWindow.WindowClosing += (sender, args) =>
            {
                if (!args.RunningInBackground)
                {
                    _editorIsClosing = true;
                }
            };
            // PSS-47458: Hardcode gallery assignment 
            StockGalleries.LoadStockEraserGallery(GetGallery(ToolMode.Eraser));
            StockGalleries.LoadStockBlurGallery(GetGallery(ToolMode.Blur));
            StockGalleries.LoadStockCutOutGallery(GetGallery(ToolMode.CutOut));

            // Stored under the Favorites key so CreateNewQuickstyle can check new styles against
            // it like any other gallery.
            _quickstyles[ToolMode.Favorites] = favoritesProvider.GetFavorites();
        }

        public bool QuickstyleExists(PaintPropertiesVm properties)
        {
            // Duplicates are found with PaintPropertiesUtils.IsConsistent, not by reference; for a
            // mode with no gallery yet, an empty one is created and the result is false.
            return GetGallery(properties.ToolMode).Quickstyles.Any(props => PaintPropertiesUtils.IsConsistent(props, properties));
        }

        public QuickstyleListVm GetGallery(ToolMode mode)
        {
            // Never returns null, and repeated calls for the same mode return the same cached
            // instance.
            if (!_quickstyles.TryGetValue(mode, out QuickstyleListVm galleryVm))
            {
                galleryVm = new QuickstyleListVm();
                _quickstyles[mode] = galleryVm;
            }

            return galleryVm;
        }

        public void LoadGallery(ToolMode mode, List<ColorVm> colors)
        {
            // Only the simplified-UI gallery is loaded from disk, and not once the editor is
            // really closing; for other modes the call does nothing.
            if (mode == ToolMode.SimplifiedUI && !_editorIsClosing)
            {
                // The Simplify folder sits next to the executing assembly; if that directory can't
                // be determined, loading is skipped.
                string assemblyDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                if (assemblyDir == null)
                {
                    return;
                }
                _simplifyGallery.LoadGalleryAsync(GetGallery(mode), Path.Combine(assemblyDir, "Simplify"), colors);
            }
        }

        public IEnumerable<QuickstyleListVm> GetGalleriesThatCanHaveQuickStyles()
        {
            // The result is a lazy query over the live dictionary, so it only sees galleries that
            // exist when it is enumerated, and Favorites and the stock galleries are filtered out.
            return _quickstyles.Where(x => CanHaveQuickstyles(x.Key)).Select(x => x.Value);
        }

        /// <summary>
        /// Eleven modes allow user quickstyles; every other mode, including Favorites, Eraser,
        /// Blur, CutOut and SimplifiedUI, returns false.
        /// </summary>
        public static bool CanHaveQuickstyles(ToolMode mode)
        {
            switch (mode)
            {
                case ToolMode.Arrow:
                case ToolMode.Line:
                case ToolMode.Callouts:
                case ToolMode.Text:
                case ToolMode.Shape:
                case ToolMode.Pen:
                case ToolMode.Step:
                case ToolMode.Fill:
                case ToolMode.Highlight:
                case ToolMode.Magnify:
                case ToolMode.Cursor:
                    return true;
                default:
                    return false;
            }
        }

        public void CreateNewQuickstyle(PaintPropertiesVm properties, bool addToFront = false)
        {
            // The reset happens first so that both the duplicate check below and the stored style
            // see the reset step value.
            if (properties.ToolMode == ToolMode.Step)
            {
                properties.ResetStepValue();
            }

            QuickstyleListVm vm = GetGallery(properties.ToolMode);

            if (vm.Quickstyles.Any(p => PaintPropertiesUtils.IsConsistent(p, properties)))
            {
                // Already exists; don't add.
                return;
            }

            // A new style that matches a stored favorite is flagged right away, so no full
            // UpdateFavoritedFlags pass is needed for it.
            if (GetGallery(ToolMode.Favorites).Quickstyles.Any(p => PaintPropertiesUtils.IsConsistent(p, properties)))
            {
                properties.IsFavorited = true;
            }

            if (addToFront)
            {
                vm.Quickstyles.Insert(0, properties);
            }
            else
            {
                vm.Quickstyles.Add(properties);
            }

            QuickstyleAdded?.Invoke(this, new QuickstyleAddedEventArgs(properties, addToFront));
        }

        public void RemoveQuickstyle(PaintPropertiesVm properties)
        {
            // Removal uses the collection's equality instead of IsConsistent, and the deleted
            // event is raised even when nothing was removed.
            GetGallery(properties.ToolMode).Quickstyles.Remove(properties);

            QuickstyleDeleted?.Invoke(this, new GalleryEventArgs(properties));
        }

        /// <summary>
        /// Clearing every flag before marking means a style that is no longer a favorite ends up
        /// unflagged, whichever gallery it appears in.
        /// </summary>
        public void UpdateFavoritedFlags()
        {
            // Reset Favorites
            foreach (QuickstyleListVm vm in _quickstyles.Where(x => FavoritesProvider.CanBeFavorited(x.Key)).Select(x => x.Value))
            {
                vm.Quickstyles.ForEach(x => x.IsFavorited = false);
            }

            // Reset favorites for Stamps too.
            foreach (StampListVm vm in _stampGallery.StampGalleryVms)
            {
                vm.Quickstyles.ForEach(x => x.IsFavorited = false);
                vm.Filtered.Quickstyles.ForEach(x => x.IsFavorited = false);
            }

            foreach (PaintPropertiesVm favorite in _favoritesProvider.GetFavorites().Quickstyles)
            {
                if (favorite.ToolMode == ToolMode.Stamp)
                {
                    // PSS-46374 favorites don't point to the gallery you see them in, so we have to find it again.
                    StampListVm favoriteGallery = _stampGallery.GetStampGallery(favorite.StampFolder);

                    // A favorite whose folder no longer maps to a gallery gives null here and is
                    // skipped.
                    PaintPropertiesVm favoriteStamp = favoriteGallery?.Quickstyles.FirstOrDefault(x => PaintPropertiesUtils.IsConsistent(x, favorite));
                    if (favoriteStamp != null)
                    {
                        favoriteStamp.IsFavorited = true;
                    }

                    // PSS-46347 - Marking both so all stamp pickers get marked
                    foreach (StampListVm vm in _stampGallery.StampGalleryVms)
                    {
                        PaintPropertiesVm filteredStamp = vm?.Filtered.Quickstyles.FirstOrDefault(x => PaintPropertiesUtils.IsConsistent(x, favorite));
                        if (filteredStamp != null)
                        {
                            filteredStamp.IsFavorited = true;
                        }
                    }

                    // Stamps are fully handled above, so the tool-gallery lookup below is skipped
                    // for them.
                    continue;
                }

                // If the favorite's mode has no gallery yet, GetGallery creates an empty one and
                // no match is found.
                QuickstyleListVm gallery = GetGallery(favorite.ToolMode);
                PaintPropertiesVm match = gallery.Quickstyles.FirstOrDefault(x => PaintPropertiesUtils.IsConsistent(x, favorite));
                if (match != null)
                {
                    match.IsFavorited = true;
                }
            }
        }

        public void ToggleFavorite(PaintPropertiesVm quickstyle)
        {
            // Removing a favorite hands the favorites provider the gallery that owns the style;
            // adding passes only the style.
            if (quickstyle.IsFavorited)
            {
                // PSS-46347 Find the original stamp copy so that we can flip its favorite property.
                if (quickstyle.ToolMode == ToolMode.Stamp)
                {
                    StampListVm vm = _stampGallery.GetStampGallery(quickstyle.StampFolder);

                    _favoritesProvider.RemoveStampFavorite(quickstyle, vm);
                    // Stamps have a search feature that clone the stamp gallery to an invisible gallery,
                    // So if we favorite a stamp then need to flip the original stamp, but we need to flip
                    // the stamp everywhere it appears.
                    UpdateFavoritedFlags();
                    return;
                }
                QuickstyleListVm quickstyleListVm = GetGallery(quickstyle.ToolMode);
                _favoritesProvider.RemoveFavorite(quickstyle, quickstyleListVm);
            }
            else
            {
                // Neither this branch nor the tool-removal branch refreshes flags here; only the
                // stamp-removal path calls UpdateFavoritedFlags.
                _favoritesProvider.AddFavorite(quickstyle);
            }
        }

        #endregion
        #region Data

        /// <summary>
        /// One gallery per tool mode, filled lazily by GetGallery, plus the Favorites entry set in
        /// the constructor.
        /// </summary>
        private readonly Dictionary<ToolMode, QuickstyleListVm> _quickstyles =
            new Dictionary<ToolMode, QuickstyleListVm>();
        private readonly IFavoritesProvider _favoritesProvider;
        private readonly IStampGallery _stampGallery;
        private readonly ISimplifyGallery _simplifyGallery;
        /// <summary>
        /// Set once a foreground close begins, and from then on it blocks Simplify gallery loads.
        /// </summary>
        private bool _editorIsClosing;
        #endregion
    }
}
