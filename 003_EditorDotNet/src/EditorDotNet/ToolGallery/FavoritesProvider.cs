/*
 * Keeps the user's favorite tool quickstyles in one in-memory list. The constructor loads that
 * list, repairs or drops stamp entries whose files have moved, and marks every entry as favorited.
 * Add and remove calls then change the list in memory, and it is written back to Favorites.json
 * only when SaveFavoritesAsync runs. Loading prefers the user's settings file and falls back to a
 * defaults file beside the executable. GetFavorites returns the same list instance, so callers see
 * later changes, and a pair of calls adds defaults temporarily and later strips them out again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EditorDotNet.ToolProperties;
using EditorDotNet.ToolThemes;
using SnagitCommonDotNet.Registry;

using Microsoft.Win32;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using TechSmith.Win32;
using SnagitCommonDotNet.Trackerbird;

namespace EditorDotNet.ToolGallery
{
	public sealed class FavoritesProvider : IFavoritesProvider, IFavoritesInterop
	{
		private const string FavoritesFileName = "Favorites.json";
		private readonly IFileAccessor _fileAccessor;
		private readonly IRegistryKeyWrapper _registryKeyWrapper;
		private readonly IToolGalleryController _galleryController;
		private readonly ITrackerbirdController _trackerbird;
		private readonly ISerializer<FavoritesQuickStyleListVm> _favoritesSerializer;
		private readonly ISettingsSerializer<FavoritesQuickStyleListVm> _favoritesSettingsSerializer;
		/// <summary>
		/// The single list every member reads and changes; it is assigned once in the constructor
		/// and afterwards only cleared or refilled, never replaced.
		/// </summary>
		private readonly FavoritesQuickStyleListVm _favorites;

		public FavoritesProvider(IFileAccessor fileAccessor, IToolGalleryController galleryController, ITrackerbirdController trackerbird, IStampGallery stampGallery, ISerializer<FavoritesQuickStyleListVm> favoritesSerializer, ISettingsSerializer<FavoritesQuickStyleListVm> favoritesSettingsSerializer, IRegistryKeyWrapper registryKeyWrapper)
		{
			_fileAccessor = fileAccessor;
			_registryKeyWrapper = registryKeyWrapper;
			_galleryController = galleryController;
			_trackerbird = trackerbird;
			_favoritesSerializer = favoritesSerializer;
			_favoritesSettingsSerializer = favoritesSettingsSerializer;
			_favorites = LoadFavorites();
			// Order matters: stamp paths are repaired before thumbnails are loaded, so the
			// thumbnail lookup uses the corrected file paths.
			var favoritesChanged = VerifyStampFavorites(_favorites, _galleryController, _fileAccessor, _registryKeyWrapper);
			_favorites.Quickstyles.ForEach(x => x.IsFavorited = true);
			LoadStampFavoriteThumbnails();
			// Re-checks the favorites after stamps are deleted so entries pointing at removed
			// files are dropped; the result is ignored, so nothing is saved from this handler.
			stampGallery.StampsDeleted += (s, a) =>
			{
				VerifyStampFavorites(_favorites, _galleryController, _fileAccessor, _registryKeyWrapper);
			};

			// Only rewritten stamp paths count as a change; removals alone don't trigger a save.
			// The save blocks the constructor until the write finishes.
			if (favoritesChanged)
			{
				SaveFavoritesAsync().Wait();
			}
		}

		private void LoadStampFavoriteThumbnails()
		{
			// Selects every stamp favorite, and a thumbnail is fetched for each one.
			var stampsWithoutThumbnails = _favorites.Quickstyles.Where(x => x.ToolMode == global::ToolsManager.ToolMode.Stamp);
			foreach (var stampWithout in stampsWithoutThumbnails)
			{
				var thumbnail = _galleryController.GetStampThumbnail(stampWithout.StampFile);

				// A zero handle means no thumbnail came back, so that favorite keeps none and
				// there is no handle to free.
				if (thumbnail != IntPtr.Zero)
				{
					stampWithout.SetThumbnail(thumbnail);
					// Don't forget to delete the pointer returned by LoadImage.  Look at the thumbnail as an immutable data type.  Unsure of exactly where this memory leaks, but
					// it definitely leaks when loading a thumbnail from a file via LoadImage.
					GDI32.DeleteObject(thumbnail);
				}
			}
		}

		/// <summary>
		/// Returns true only when at least one stamp path was rewritten. Missing stamps are removed
		/// from favorites.Quickstyles in place after the loop, and non-stamp quickstyles are never
		/// touched.
		/// </summary>
		internal static bool VerifyStampFavorites(FavoritesQuickStyleListVm favorites, IToolGalleryController toolGalleryController, IFileAccessor fileAccessor, IRegistryKeyWrapper registryKeyWrapper)
		{
			var invalidStampQs = new List<PaintPropertiesVm>();

			string snagItInstallFolder = string.Empty;
			bool favoritesChanged = false;
			// Any registry failure leaves the install folder empty, which turns off the relocation
			// step below, so missing stamps are simply removed.
			try
			{
				string subkey = @"SOFTWARE\ObsaDex\SnagIt\";
				if (registryKeyWrapper.KeyExists(RegistryHive.LocalMachine, RegistryView.Registry64, subkey))
				{
					// Keeps only the directory part of the stored install path, and that directory
					// becomes the base for relocated stamp files.
					snagItInstallFolder = Path.GetDirectoryName((string)registryKeyWrapper.GetValue(RegistryHive.LocalMachine, RegistryView.Registry64, subkey, "GlobalInstallPath", string.Empty));
				}
			}
			catch
			{
			}
			// Check that the stamps still exist in our install directory.
			foreach (var quickstyle in favorites.Quickstyles)
			{
				if (quickstyle.ToolMode != global::ToolsManager.ToolMode.Stamp)
				{
					continue;
				}

				if (!fileAccessor.Exists(quickstyle.StampFile))
				{
					// Check if this quickstyles' stamp file was relative to the previous installation path of Snagit, and if the Snagit install folder has changed.
					// If so, update the quickstyle to be relative to the new installation path.
					if (!String.IsNullOrEmpty(snagItInstallFolder) &&
							!quickstyle.StampFile.Contains(toolGalleryController.GetCustomStampDir()) &&
							!quickstyle.StampFile.Contains(toolGalleryController.GetStoreStampDir()))
					{
						// A malformed stored path that makes the path calls throw leaves the
						// quickstyle unchanged and falls through to the existence check.
						try
						{
							// Form the filepath with the new installation folder in place of the old one.
							var fileName = Path.GetFileName(quickstyle.StampFile);
							// Relocation matches folders by depth, not by name. Example: the old
							// folder C:\Old\App\Stamps\Set has 5 parts and the install folder
							// D:\New has 2, so the difference is 3. The loop then appends App,
							// Stamps and Set, giving D:\New\App\Stamps\Set.
							var fileFolderSplit = Path.GetDirectoryName(quickstyle.StampFile).Split(Path.DirectorySeparatorChar);
							var snagItInstallFolderSplit = snagItInstallFolder.Split(Path.DirectorySeparatorChar);
							var difference = fileFolderSplit.Length - snagItInstallFolderSplit.Length;
							var updatedFileFolder = snagItInstallFolder;
							// When the old folder is no deeper than the install folder, the file
							// is placed directly in the install folder.
							if (difference > 0)
							{
								for (var folderIndex = fileFolderSplit.Length - difference; folderIndex < fileFolderSplit.Length; ++folderIndex)
								{
									updatedFileFolder = Path.Combine(updatedFileFolder, fileFolderSplit[folderIndex]);
								}
							}
							quickstyle.StampFile = Path.Combine(updatedFileFolder, fileName);
							quickstyle.StampFolder = updatedFileFolder;
							// This is set even if the rebuilt path still doesn't exist, in which
							// case the check below removes the entry anyway.
							favoritesChanged = true;
						}
						catch
						{
							// Ignore
						}
					}

					// If file still doesn't exist after trying to relocate it, delete it.
					if (!fileAccessor.Exists(quickstyle.StampFile))
					{
						invalidStampQs.Add(quickstyle); //Remove after to not modify a list while iterating
					}
				}
			}

			invalidStampQs.ForEach(x => favorites.Quickstyles.Remove(x));

			return favoritesChanged;
		}

		public QuickstyleListVm GetFavorites()
		{
			return _favorites;
		}

		/// <summary>
		/// Flags the caller's instance as favorited but stores a new PaintPropertiesVm built from
		/// it, not the passed instance. CustomQsAdded records that the list now holds a user-chosen
		/// entry.
		/// </summary>
		public void AddFavorite(PaintPropertiesVm quickstyle)
		{
			quickstyle.IsFavorited = true;
			var newFavorite = new PaintPropertiesVm(quickstyle);
			_favorites.CustomQsAdded = true;
			_favorites.Quickstyles.Add(newFavorite);
			_trackerbird.TrackEventUnderGroup(TrackerGroup.ToolProperties, TrackerEvent.ToolProperties_FavoritedStyle);
		}

		/// <summary>
		/// If the passed instance is itself a favorite, it is removed and the first consistent
		/// gallery entry is unmarked. Otherwise the passed item is unmarked and the first favorite
		/// consistent with it is removed. Matching uses PaintPropertiesUtils.IsConsistent, and
		/// tracking fires only when something is removed.
		/// </summary>
		public void RemoveFavorite(PaintPropertiesVm quickstyle, QuickstyleListVm gallery)
		{
			if (_favorites.Quickstyles.Contains(quickstyle))
			{
				_favorites.Quickstyles.Remove(quickstyle);
				_trackerbird.TrackEventUnderGroup(TrackerGroup.ToolProperties, TrackerEvent.ToolProperties_NotFavoritedStyle);
				foreach (var q in gallery.Quickstyles)
				{
					if (PaintPropertiesUtils.IsConsistent(q, quickstyle))
					{
						q.IsFavorited = false;
						break;
					}
				}
			}
			else
			{
				//Find Item
				quickstyle.IsFavorited = false;
				var favorite = _favorites.Quickstyles.FirstOrDefault(x => PaintPropertiesUtils.IsConsistent(x, quickstyle));
				if (favorite != null)
				{
					_favorites.Quickstyles.Remove(favorite);
					_trackerbird.TrackEventUnderGroup(TrackerGroup.ToolProperties, TrackerEvent.ToolProperties_NotFavoritedStyle);
				}
			}
		}

		/// <summary>
		/// Works like RemoveFavorite, but clears the flag in both the full and the filtered stamp
		/// lists and skips that step for a null gallery. In the second branch the tracking event is
		/// recorded even when no consistent favorite is found.
		/// </summary>
		public void RemoveStampFavorite(PaintPropertiesVm quickstyle, StampListVm stampGallery)
		{
			if (_favorites.Quickstyles.Contains(quickstyle))
			{
				_favorites.Quickstyles.Remove(quickstyle);
				_trackerbird.TrackEventUnderGroup(TrackerGroup.ToolProperties, TrackerEvent.ToolProperties_NotFavoritedStyle);

				if (stampGallery != null)
				{
					foreach (var q in stampGallery.Quickstyles)
					{
						if (PaintPropertiesUtils.IsConsistent(q, quickstyle))
						{
							q.IsFavorited = false;
							break;
						}
					}

					foreach (var q in stampGallery.Filtered.Quickstyles)
					{
						if (PaintPropertiesUtils.IsConsistent(q, quickstyle))
						{
							q.IsFavorited = false;
							break;
						}
					}
				}
			}
			else
			{
				//Find Item
				quickstyle.IsFavorited = false;
				var favorite = _favorites.Quickstyles.FirstOrDefault(x => PaintPropertiesUtils.IsConsistent(x, quickstyle));
				if (favorite != null)
				{
					_favorites.Quickstyles.Remove(favorite);
				}
				_trackerbird.TrackEventUnderGroup(TrackerGroup.ToolProperties, TrackerEvent.ToolProperties_NotFavoritedStyle);
			}
		}

		/// <summary>
		/// Writes the whole list as Favorites.json through the settings serializer on a thread-pool
		/// thread.
		/// </summary>
		public async Task SaveFavoritesAsync()
		{
			await Task.Run(() => _favoritesSettingsSerializer.Serialize(FavoritesFileName, _favorites));
		}

		/// <summary>
		/// The listed modes return true, and any other mode returns false.
		/// </summary>
		public static bool CanBeFavorited(global::ToolsManager.ToolMode mode)
		{
			switch (mode)
			{
				case global::ToolsManager.ToolMode.Callouts:
				case global::ToolsManager.ToolMode.Pen:
				case global::ToolsManager.ToolMode.Highlight:
				case global::ToolsManager.ToolMode.Arrow:
				case global::ToolsManager.ToolMode.Shape:
				case global::ToolsManager.ToolMode.Line:
				case global::ToolsManager.ToolMode.Fill:
				case global::ToolsManager.ToolMode.Eraser:
				case global::ToolsManager.ToolMode.Step:
				case global::ToolsManager.ToolMode.Stamp:
				case global::ToolsManager.ToolMode.Blur:
				case global::ToolsManager.ToolMode.CutOut:
				case global::ToolsManager.ToolMode.Text:
				case global::ToolsManager.ToolMode.Magnify:
				case global::ToolsManager.ToolMode.Cursor:
					return true;
				default:
					return false;
			}
		}

		private FavoritesQuickStyleListVm LoadFavorites()
		{

			var dataVm = _favoritesSettingsSerializer.MigrateAndDeserialize(FavoritesFileName);

			// Falls back to the defaults when nothing was read, or when the list is empty and
			// predates schema 1. An empty list at schema 1 is kept as it is, and CustomQsAdded set
			// to false marks the loaded defaults as not user-added.
			if (dataVm == null || (dataVm.Quickstyles.Count == 0 && dataVm.SchemaVersion < 1))
			{
				dataVm = LoadDefaultFavorites();
				if (dataVm != null)
				{
					dataVm.CustomQsAdded = false;
					dataVm.SchemaVersion = 1;
				}
			}

			// Default to empty sorted list of quickstyles.
			if (dataVm == null)
			{
				dataVm = new FavoritesQuickStyleListVm();
			}
			else
			{
				// For a list older than schema 1, any stored entries count as user-added. The
				// version is then raised to 1, so this inference does not run again once the list
				// is saved.
				if (dataVm.SchemaVersion < 1)
				{
					dataVm.CustomQsAdded = dataVm.Quickstyles.Any();
				}
				dataVm.SchemaVersion = 1;
				SetCalloutTailCountIfNotInitialized(ref dataVm);
			}

			return dataVm;
		}

		/// <summary>
		/// Reads the bundled defaults from the application base directory with the plain
		/// serializer, so no migration step runs on them.
		/// </summary>
		private FavoritesQuickStyleListVm LoadDefaultFavorites()
		{
			return _favoritesSerializer.Deserialize(Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
				FavoritesFileName));
		}

		#region Vfi Functionality
		/// <summary>
		/// Set by LoadDefaultsForVfi and read by RestoreAfterVfi, so defaults are stripped only if
		/// LoadDefaultsForVfi ran first and found the list empty.
		/// </summary>
		private bool _wasFavoritesEmpty;

		/// <summary>
		/// If the user does not have any saved favorites, load in the default ones, and track that we did so.
		/// </summary>
		public void LoadDefaultsForVfi()
		{
			// Nothing is saved here; the added defaults stay in memory only.
			_wasFavoritesEmpty = _favorites.Quickstyles.Count == 0;
			if (_wasFavoritesEmpty)
			{
				var defaultQuickStyles = LoadDefaultFavorites().Quickstyles;
				foreach (var quickStyle in defaultQuickStyles)
				{
					quickStyle.IsFavorited = true;
					_favorites.Quickstyles.Add(quickStyle);
				}
			}
		}

		/// <summary>
		/// If we loaded in default favorites, remove them to restore the initial set.
		/// </summary>
		public void RestoreAfterVfi()
		{
			if (_wasFavoritesEmpty)
			{
				var defaultQuickStyles = LoadDefaultFavorites().Quickstyles;
				// Drops every favorite consistent with any default, including one the user
				// favorited in the meantime that matches a default. It then refills the same list
				// and blocks until the save completes.
				var toKeep = _favorites.Quickstyles.Where(x => !defaultQuickStyles.Any(y => PaintPropertiesUtils.IsConsistent(x, y))).ToList();
				_favorites.Quickstyles.Clear();
				foreach (var keptQuickStyle in toKeep)
				{
					keptQuickStyle.IsFavorited = true;
					_favorites.Quickstyles.Add(keptQuickStyle);
				}

				SaveFavoritesAsync().Wait();
			}
		}
		#endregion VFI functionality

		/// <summary>
		/// Passes each quickstyle to ThemeUtils and writes it back into the same slot by index. A
		/// null vm or a null list returns with no change, and the ref parameter itself is never
		/// reassigned.
		/// </summary>
		private static void SetCalloutTailCountIfNotInitialized(ref FavoritesQuickStyleListVm dataVm)
		{
			if (dataVm?.Quickstyles == null)
				return;
			for (var i = 0; i < dataVm.Quickstyles.Count; i++)
			{
				var quickStyle = dataVm.Quickstyles[i];
				ThemeUtils.SetCalloutTailCountIfNotInitialized(quickStyle);
				dataVm.Quickstyles[i] = quickStyle;
			}
		}
	}
}
