/*
 * Keeps one tree of stamp categories built from three folders (stock, custom and store) and shows
 * it through two observable collections: a flat list of every category and a list holding only the
 * custom and stock roots. The constructor stores the folders and rebuilds the tree. Custom
 * categories mirror the subfolder tree on disk, while stock and store categories are grouped from
 * packageinfo.json metadata. Thumbnails load on a background task that asks the controller for
 * each stamp's image, and each new load cancels the token of the one before. Quickstyle edits and
 * the thumbnail snapshot share one lock, and listeners hear of thumbnails, added categories and
 * deletions through events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EditorDotNet.Stamps;
using Newtonsoft.Json;
using SnagitCommonDotNet.Localization;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNet.Utilities.Wrappers;
using TechSmith.Win32;
using SnagitCommonDotNetRes;

namespace EditorDotNet
{
   /// <summary>
   /// This is pretty light right now, but allows us to have only a single instance
   /// of this gallery in our application and notify all "listeners" of changes
   /// </summary>
   public partial class StampGalleryManager : IStampGallery, IStampGalleryInterop, IDisposable
   {
      private readonly IToolGalleryController _controller;
      private readonly IStampSearcher _searcher;
      private readonly ICultureRetriever _cultureRetriever;
      private readonly IDirectory _directory;
      private readonly IFileAccessor _fileAccessor;

      /// <summary>
      /// Maps a semicolon-separated pattern list to a localized description and a flag. Only the
      /// stamp package entry is flagged, which keeps it out of GetStampFileTypeExtensions but
      /// leaves it in the dialog filter.
      /// </summary>
      private static readonly Dictionary<string, Tuple<string, bool>> StampTypes =
         new Dictionary<string, Tuple<string, bool>>
         {
            {"*.pdf", new Tuple<string, bool>(Resources.PdfFileType, false)},
            {"*.png", new Tuple<string, bool>(Resources.PngFileType, false)},
            {"*.gif", new Tuple<string, bool>(Resources.GifFileType, false)},
            {"*.jpg;*.jpeg;*.jpg", new Tuple<string, bool>(Resources.JpegFileType, false)},
            {"*.tif", new Tuple<string, bool>(Resources.TifFileType, false)},
            {"*.bmp", new Tuple<string, bool>(Resources.WinBitmapFileType, false)},
            {"*.cur", new Tuple<string, bool>(Resources.WinBitmapFileType, false)},
            {"*.snagitstamps", new Tuple<string, bool>(Resources.SnagStampFileType, true)},
         };

      public event EventHandler<StampThumbnailEventArgs> StampThumbnailLoaded;
      public event EventHandler<StampCategoryEventArgs> StampCategoryAdded;
      public event EventHandler<StampCategoryEventArgs> StampCategoryBeingDeleted;
      public event EventHandler StampsDeleted;

      private const string PackageInfoFilename = "packageinfo.json";

      //These are private to each gallery manager instance
      private string _stockStampFolder;
      private string _customStampFolder;
      private string _storeStampFolder;
      /// <summary>
      /// The most recent thumbnail task, which Shutdown waits on.
      /// </summary>
      private Task _loadStampThumbnailsTask;
      /// <summary>
      /// Guards Quickstyles so that LoadFilteredStampGallery's reset and the background task's
      /// snapshot never overlap.
      /// </summary>
      private readonly object _lockGallery = new object();
      /// <summary>
      /// Replaced on every LoadStampGalleryThumbnails call; cancelling it stops only the task that
      /// captured its token.
      /// </summary>
      private CancellationTokenSource _cancelLoadStampsTokenSource = new CancellationTokenSource();

      public StampGalleryManager(IToolGalleryController galleryController,
                                 IStampSearcher stampSearcher,
                                 ICultureRetriever cultureRetriever,
                                 IDirectory directory,
                                 IFileAccessor fileAccessor)
      {
         _controller = galleryController;
         _searcher = stampSearcher;
         _cultureRetriever = cultureRetriever;
         _directory = directory;
         _fileAccessor = fileAccessor;
         StampGalleryVms = new ObservableCollection<StampListVm>();
         RootStampGalleryVms = new ObservableCollection<StampListVm>();
         // Must run after both collections exist, because the reload inside SetStampFolders clears
         // and refills them before the constructor returns.
         SetStampFolders(_controller.GetStockStampDir(), _controller.GetCustomStampDir(), _controller.GetStoreStampDir());
      }

      public ObservableCollection<StampListVm> StampGalleryVms { get; }

      public ObservableCollection<StampListVm> RootStampGalleryVms { get; }

      public StampListVm StockStampList { get; set; }

      public StampListVm CustomStampList { get; private set; }

      // Choose the best category for the default quickstyle
      public StampListVm GetDefaultCategory()
      {
         StampListVm stamps;
         if (StockStampList != null)
         {
            try
            {
               // First throws when no stock child is named "Business", and the catch then takes
               // the first stock child, which is null if there are none.
               stamps = StockStampList.Children.Where(x => x.Name == "Business").ToList().First();
            }
            catch
            {
               stamps = StockStampList.Children.FirstOrDefault();
            }
         }
         else if (CustomStampList != null)
         {
            stamps = CustomStampList.Children.FirstOrDefault();
         }
         else
         {
            // Reached only when both roots are null, so this returns null.
            stamps = StockStampList ?? CustomStampList;
         }
         return stamps;
      }

      /// <summary>
      /// Stamp categories have three folders by which they are maintained
      /// </summary>
      /// <param name="stockFolder"></param>
      /// <param name="customFolder"></param>
      /// <param name="storeFolder"></param>
      private void SetStampFolders(string stockFolder, string customFolder, string storeFolder)
      {
         _stockStampFolder = stockFolder;
         _customStampFolder = customFolder;
         _storeStampFolder = storeFolder;

         // Replaces both root objects outright, so references to earlier roots no longer appear in
         // the gallery collections.
         StockStampList = new StampListVm(null, stockFolder) { Name = SnagitCommonDotNetRes.Resources.StockStampFolderName };
         CustomStampList = new StampListVm(null, customFolder) { Name = SnagitCommonDotNetRes.Resources.CustomStampFolderName, IsRenamable = false };

         ReloadAllStampCategories();
      }

      public bool SetCustomStampDirectory(string directory)
      {
         // Stays empty when no custom list existed yet, and that decides which failure branch runs
         // below.
         string previousDirectory = string.Empty;
         _customStampFolder = directory;
         if (CustomStampList == null)
         {
            CustomStampList = new StampListVm(null, directory) { Name = SnagitCommonDotNetRes.Resources.CustomStampFolderName, IsRenamable = false };
         }
         else
         {
            previousDirectory = CustomStampList.StampDirectory;
            CustomStampList.StampDirectory = directory;
            CustomStampList.Name = SnagitCommonDotNetRes.Resources.CustomStampFolderName;
         }

         // The reload returns false only when stock or store enumeration throws
         // UnauthorizedAccessException; by then the custom categories for the new directory are
         // already built.
         if (!ReloadAllStampCategories())
         {
            // Rolls back when a different earlier directory existed. For example, a move from C:\A
            // to C:\B that fails restores C:\A, reloads again and reports false.
            if (!string.IsNullOrEmpty(previousDirectory) && directory != previousDirectory)
            {
               _customStampFolder = previousDirectory;
               CustomStampList.StampDirectory = previousDirectory;
               ReloadAllStampCategories();
               return false;
            }

            // With nothing to roll back to, the custom root becomes a list without a directory,
            // and the new path is never passed to the controller.
            CustomStampList = new StampListVm(null, null){Name = SnagitCommonDotNetRes.Resources.CustomStampFolderName, IsRenamable = false};
            return false;
         }
         // The directory is persisted only after a successful reload.
         _controller.SetCustomStampDir(directory);
         return true;
      }

      public void DownloadMoreStamps(string category, string searchText)
      {
         // Escapes each value for URI data, so "Arrows & Lines" becomes "Arrows%20%26%20Lines"; a
         // null or empty value is passed on as an empty string.
         string escapedCategory = !string.IsNullOrEmpty(category) ? Uri.EscapeDataString(category) : string.Empty;
         string escapedSearchText = !string.IsNullOrEmpty(searchText) ? Uri.EscapeDataString(searchText) : string.Empty;
         _controller.DownloadMoreStamps(escapedCategory, escapedSearchText);
      }

      private bool ReloadAllStampCategories()
      {
         // Rebuilds from scratch with custom first and stock second, so the custom root always
         // leads both collections.
         StampGalleryVms.Clear();
         RootStampGalleryVms.Clear();

         if (CustomStampList == null)
         {
            CustomStampList = new StampListVm(null, _customStampFolder) { Name = SnagitCommonDotNetRes.Resources.CustomStampFolderName, IsRenamable = false };
         }
         if (StockStampList == null)
         {
            StockStampList = new StampListVm(null, _stockStampFolder) { Name = Resources.StockStampFolderName };
         }

         // Both roots are reused rather than recreated, so listeners holding them keep valid
         // references while only their contents are reset.
         CustomStampList.Children.Clear();
         CustomStampList.Quickstyles.Clear();
         CustomStampList.Loaded = false;
         StampGalleryVms.Add(CustomStampList);
         RootStampGalleryVms.Add(CustomStampList);
         AddCustomCategories(CustomStampList);

         StockStampList.Children.Clear();
         StockStampList.Quickstyles.Clear();
         StockStampList.Loaded = false;
         StampGalleryVms.Add(StockStampList);
         RootStampGalleryVms.Add(StockStampList);
         try
         {
            // On an access failure, the stock root stays in both collections but may lack some or
            // all of its categories.
            AddStockAndStoreCategories(StockStampList);
         }
         catch (UnauthorizedAccessException)
         {
            // If we get an exception here it is because there are no permissions to access the user installed stamp store packages
            // We can safely ignore it and continue without the Store categories.
            return false;
         }

         return true;
      }
      /// <summary>
      /// Looks up the category without the default fallback, so an empty or unknown directory
      /// returns null and loads nothing.
      /// </summary>
      public StampListVm LoadStampGallery(string directory)
      {
         var galleryCategory = GetStampGallery(directory);
         if (galleryCategory != null)
         {
            LoadStampGallery(galleryCategory);
         }
         return galleryCategory;
      }


      /// <summary>
      /// Asynchronously searches the stamps in the current directory for items matching the searchString
      /// </summary>
      public async Task SearchAsync(string searchString, string folder)
      {
         // Flattens the packages of every category that has any and hands them to the searcher
         // together with the search string.
         List<string> stampsMatchingSearchString = await _searcher.SearchAsync(searchString, StampGalleryVms?.Where(vm => vm.StampPackages != null).SelectMany(vm => vm.StampPackages).ToList());
         LoadFilteredStampGallery(folder, stampsMatchingSearchString);
      }

      /// <summary>
      /// Load only the stamps that are found in the supplied search results
      /// </summary>
      public void LoadFilteredStampGallery(string folder, List<string> stamps)
      {            
         var galleryCategory = GetStampGallery(folder);

         // Stops any running thumbnail loop before the filtered quickstyles are cleared.
         CancelLoadGalleryThumbnails();
         StampListVm filteredGallery;
         lock (_lockGallery)
         {
            filteredGallery = galleryCategory.Filtered;
            filteredGallery.Quickstyles.Clear();
            // Runs synchronously on the UI thread while the lock is held, so a background snapshot
            // waits until the controller call returns; without an application, the call is
            // skipped.
            Application.Current?.Dispatcher?.Invoke(() => { _controller.LoadFilteredStampCategory(folder, stamps); });
         }

         // Starts a fresh thumbnail task over the filtered list.
         LoadStampGalleryThumbnails(filteredGallery);
      }

      public void Shutdown()
      {
         // Cancels, then blocks until the task ends. Wait throws AggregateException when the task
         // was cancelled or faulted, while a loop that returned early counts as completed.
         CancelLoadGalleryThumbnails();
         if (_loadStampThumbnailsTask != null && _loadStampThumbnailsTask.Status != TaskStatus.RanToCompletion)
         {
            try
            {
               _loadStampThumbnailsTask.Wait();
            }
            catch (AggregateException)
            {
               // The task ended cancelled or faulted; there is nothing left to wait for
            }
         }
      }

      /// <summary>
      /// Stops the currently running task for loading from the gallery
      /// </summary>
      public void CancelLoadGalleryThumbnails()
      {
         _cancelLoadStampsTokenSource.Cancel();
      }

      /// <summary>
      /// By passing the Gallery VM to our manager we can load the thumbnails
      /// The actual thumbnails are held at the Quickstyles level of the Gallery VM
      /// This is run as a Task because Gallery thumbnail loading can be prohibitively slow
      /// We want the gallery to show up and the the ToolGallery to continue building the window
      /// and ready for use while loading the images in the background.
      /// </summary>
      /// <param name="gallery"></param>
      public void LoadStampGalleryThumbnails(StampListVm gallery)
      {
         // The new token is copied into a local, so the lambda keeps checking its own token even
         // after the field is replaced again.
         _cancelLoadStampsTokenSource.Cancel();
         _cancelLoadStampsTokenSource = new CancellationTokenSource();
         var cancelLoadStamps = _cancelLoadStampsTokenSource.Token;

         _loadStampThumbnailsTask = Task.Run(() =>
         {
            List<PaintPropertiesVm> quickStyles;

            lock (_lockGallery)
            {
               // Takes a snapshot under the lock, so the loop never enumerates a collection that
               // LoadFilteredStampGallery is modifying.
               quickStyles = gallery.Quickstyles.ToList();
            }

            foreach (PaintPropertiesVm stamp in quickStyles)
            {
               // Checked before each stamp; returning here leaves LoadedThumbnails unset.
               if (cancelLoadStamps.IsCancellationRequested)
               {
                  return;
               }

               // Stamps that already have a thumbnail are skipped, so loading a gallery again
               // fetches only the missing images.
               if (stamp.Thumbnail == null)
               {
                  // The controller returns a GDI handle, or zero when there is no image. The
                  // handle is freed right after SetThumbnail, so SetThumbnail must finish using it
                  // before returning.
                  IntPtr image = _controller.GetStampThumbnail(stamp.StampFile);
                  if (image != IntPtr.Zero)
                  {
                     stamp.SetThumbnail(image);
                     GDI32.DeleteObject(image);
                     if (!cancelLoadStamps.IsCancellationRequested)
                     {
                        // Raised asynchronously on the UI thread, and not at all once cancellation
                        // is requested.
                        Application.Current?.Dispatcher?.BeginInvoke((Action)(() =>
                        {
                           StampThumbnailLoaded?.Invoke(this, new StampThumbnailEventArgs(stamp));
                        }), Array.Empty<object>());                        
                     }
                  }
               }
            }
            // Set only when the loop passes every stamp without being cancelled.
            gallery.LoadedThumbnails = true;

         }, cancelLoadStamps);
      }

      /// <summary>
      /// Looks in three steps: a category directory match, then a match with any contained
      /// package's directory, then the optional default. Both sides are compared after
      /// TrimBackslash.
      /// </summary>
      public StampListVm GetStampGallery(string group, bool returnDefaultIfGroupDoesNotExist = false)
      {
         // Returns null for a null or empty group even when a default is requested.
         if (string.IsNullOrEmpty(group))
         {
            return null;
         }

         // Match trimmed back-directories
         StampListVm galleryVm = StampGalleryVms?.FirstOrDefault(g => g.StampDirectory.TrimBackslash() == group.TrimBackslash());

         // If no exact name match
         if (galleryVm == null)
         {
            // search in contained StampPackages
            galleryVm = StampGalleryVms?.Where(vm => vm?.StampPackages?.Count >= 1 && vm.StampPackages.Any(package => package?.Directory?.TrimBackslash() == group.TrimBackslash()))
                                      .FirstOrDefault();
         }

         // If the stylepack doesn't exist on this PC yet
         if (galleryVm == null && returnDefaultIfGroupDoesNotExist)
         {
            // Falls back to the first category with Depth above zero, and otherwise to the first
            // with Depth zero.
            galleryVm = StampGalleryVms?.FirstOrDefault(g => g.Depth > 0) ??
                        StampGalleryVms?.FirstOrDefault(g => g.Depth == 0);
         }
         return galleryVm;
      }

      public void InstallStampPackage(string directory)
      {
         // A full reload comes first so that a package placed in the stock, store or custom
         // folders shows up as a category before the lookup below.
         ReloadAllStampCategories();
         StampListVm newCategory = null;
         var galleryVm = GetStampGallery(directory);
         if (galleryVm != null)
         {
            // Only directory path and load gallery contents. 
            // Packageinfo for a reinstall will already be captured in one direct child section of galleryVm.
            galleryVm.Loaded = false;
            galleryVm.LoadedThumbnails = false;
            LoadStampGallery(galleryVm);
            newCategory = galleryVm;
         }
         else
         {
            // load the packageinfo metadata and create the StampListVm within its parent
            string parentDir = Path.GetDirectoryName(directory);
            // The parent is matched by exact string, without trimming backslashes.
            StampListVm parent = StampGalleryVms?.FirstOrDefault(gallery => gallery.StampDirectory == parentDir);
            if (parent == null)
            {
               // With no parent found, nothing new is created and the event reports the first
               // category in the flat list.
               newCategory = StampGalleryVms?.FirstOrDefault() ?? RootStampGalleryVms?.FirstOrDefault();
            }
            else
            {
               // The new category is inserted under its parent, the siblings are sorted by name,
               // and the flat list is rebuilt so it includes the new category.
               var newGallery = new StampListVm(parent, directory);
               parent.Children.Add(newGallery);
               parent.Children.Sort(gallery => gallery.Name);
               RebuildGalleryList();
               newCategory = newGallery;
            }
         }

         string firstStampFile = null;
         if (!string.IsNullOrEmpty(directory))
         {
            // A first stamp is chosen only when the directory holds packageinfo.json: the first
            // stamp with a translated keyword in the package whose Directory equals this
            // directory.
            if (File.Exists(Path.Combine(directory, PackageInfoFilename)))
            {
               firstStampFile = newCategory?.StampPackages
                  ?.FirstOrDefault(item => item?.Directory == directory)
                  ?.Stamps
                  ?.FirstOrDefault(item => item?.Keywords?.Translation != null)?.Filename;
            }
         }
         // Turns the file name into a full path, so "D:\Pkg" with "arrow.png" gives
         // "D:\Pkg\arrow.png"; otherwise the value is null.
         firstStampFile = !string.IsNullOrEmpty(directory) && !string.IsNullOrEmpty(firstStampFile) ? Path.Combine(directory, firstStampFile) : (string)null;

         StampCategoryAdded?.Invoke(this, new StampCategoryEventArgs(newCategory, firstStampFile));
      }

      public void RebuildGalleryList()
      {
         // Refills in depth-first preorder: the custom root and its descendants, then the stock
         // root and its descendants. RootStampGalleryVms is left unchanged.
         StampGalleryVms.Clear();
         if (CustomStampList != null)
         {
            AddToList(CustomStampList);
         }
         if (StockStampList != null)
         {
            AddToList(StockStampList);
         }         
      }
      private void AddToList(StampListVm list)
      {
         StampGalleryVms.Add(list);
         // Iterates over a copy of Children.
         list.Children.ToList().ForEach(AddToList);
      }
      public void DeleteStampCategory(StampListVm list)
      {
         // Raised before anything is removed, so listeners can still see the category in its
         // place.
         StampCategoryBeingDeleted?.Invoke(this, new StampCategoryEventArgs(list, null));
         RecursiveDelete(list);
      
         // Root categories have no parent, so they keep their place in RootStampGalleryVms.
         if (list.Parent != null)
         {
            list.Parent.Children.Remove(list);
         }
         StampsDeleted?.Invoke(this, EventArgs.Empty);
      }

      public void DeleteStamps(IEnumerable<PaintPropertiesVm> stamps, StampListVm parent)
      {
         foreach(PaintPropertiesVm stamp in stamps)
         {
            // Each file is deleted before its entry leaves the list, and a single StampsDeleted
            // event follows the whole batch.
            _fileAccessor.DeleteIfExists(stamp.StampFile);
            parent.Quickstyles.Remove(stamp);
         }

         StampsDeleted?.Invoke(this, EventArgs.Empty);
      }

      private void RecursiveDelete(StampListVm dir)
      {
         StampGalleryVms.Remove(dir);
         // Children are deleted before their parent's directory, so each directory is emptied of
         // subfolders first.
         foreach (StampListVm subdir in dir.Children)
         {
            RecursiveDelete(subdir);
         }
         try
         {
            _directory.DeleteIfExists(dir.StampDirectory);
         }
         catch (DirectoryNotFoundException)
         {
            // If we can't find the directory it doesn't need to be deleted
         }
      }

      /// <summary>
      /// Returns null on any read or parse failure; AddStockAndStoreCategories filters these nulls
      /// out.
      /// </summary>
      internal StampPackageInfo LoadStampPackageInfoFromFile(string file)
      {
         StampPackageInfo STP = null;
         try
         {
            var jsonText = _fileAccessor.ReadAllText(file);
            JsonSerializerSettings settings = new JsonSerializerSettings();
            // The converter receives the current UI culture's two-letter code, such as "de" for
            // German.
            settings.Converters.Add(new StampTranslationConverter(_cultureRetriever.GetCurrentAppUICulture().TwoLetterISOLanguageName));
            STP = JsonConvert.DeserializeObject<StampPackageInfo>(jsonText, settings);
            if (STP != null)
            {
               // Directory is the folder holding the JSON file; GetStampGallery and
               // InstallStampPackage match against this value.
               STP.Directory = Path.GetDirectoryName(file);
            }
         }
         catch (Exception)
         {
            // The local file is either not JSON or otherwise holding invalid packageinfo
         }
         return STP;
      }

      /// <summary>
      /// Read the stock and store categories (all subfolders have packageinfo.json files within).
      /// Group them into a category (based off |Category|), ordered by category name,
      /// with stock packages ahead of store packages.
      /// </summary>
      internal void AddStockAndStoreCategories(StampListVm parent)
      {
         var storePackages = new List<StampPackageInfo>();
         // Both folders are scanned through every subfolder, and a null or missing folder is
         // skipped.
         foreach (string folder in new[] { _stockStampFolder, _storeStampFolder })
         {
            if (folder != null && _directory.Exists(folder))
            {
               storePackages.AddRange(
                  _directory.GetFiles(folder, PackageInfoFilename, SearchOption.AllDirectories)
                            .Select(packageInfoFile => LoadStampPackageInfoFromFile(packageInfoFile)));
            }
         }

         // Keeps packages that have a category and at least one stamp with keywords. They are
         // ordered by category name, then stock before store, then PackageId, and GroupBy keeps
         // that order. For example, stock b, store a and stock a in "Arrows" become one category
         // ordered stock a, stock b, store a.
         foreach (var category in storePackages.Where(package => package?.Category?.Translation != null && package.Stamps?.Any(item => item?.Keywords != null) == true)
                                               .OrderBy(package => package.Category.Translation)
                                               .ThenBy(package => package.Directory?.StartsWith(_stockStampFolder) ?? false ? 0 : 1)
                                               .ThenBy(package => package.PackageId ?? string.Empty)
                                               .GroupBy(package => package.Category.Translation))
         {
            var storeCategory = new StampListVm(parent, category.Key, category.ToList());
            parent.Children.Add(storeCategory);
            StampGalleryVms.Add(storeCategory);
         }
      }

      /// <summary>
      /// Add the subfolders in the |parent| folder as the categories in our gallery
      /// along with any stamps found within each subfolder.
      /// This recursively digs into each subfolder to create sub-categories
      /// if they are found.
      /// </summary>
      internal void AddCustomCategories(StampListVm parent)
      {
         // A missing directory yields no children and ends the recursion.
         if (!_directory.Exists(parent.StampDirectory))
            return;

         var categories = _directory.GetDirectories(parent.StampDirectory)
                                    .Select(dir => new StampListVm(parent, dir))
                                    .ToList();
         // Children are sorted by Name, and each is added and then recursed into, so the flat list
         // comes out in preorder.
         foreach (var category in categories.OrderBy(x => x.Name).ToList())
         {
            parent.Children.Add(category);
            StampGalleryVms.Add(category);
            AddCustomCategories(category);
         }
      }

      public string GetStampFileTypeFilter()
      {
         // Builds a file dialog filter. The first entry lists every pattern joined by ";", and
         // each table entry adds "description (pattern)|pattern", such as the PNG description
         // followed by " (*.png)|*.png".
         var filter = new List<string> { string.Format(Resources.AllStampFileTypes, string.Join(";", StampTypes.Keys)) };
         filter.AddRange(StampTypes.Select(pair => $"{pair.Value.Item1} ({pair.Key})|{pair.Key}"));
         return string.Join("|", filter);
      }

      internal static string[] GetStampFileTypeExtensions()
      {
         // Drops flagged entries, splits the pattern lists and strips "*", then lowercases.
         // "*.jpg;*.jpeg;*.jpg" gives ".jpg", ".jpeg" and ".jpg", with the repeat kept.
         return StampTypes.Where(item => !item.Value.Item2).Select(item => item.Key).SelectMany(ext => ext.Split(';'))
            .Select(ext => ext.StartsWith("*.") ? ext.Substring(1) : ext)
            .Select(ext => ext.ToLower()).ToArray();
      }

      public void ShowHelp()
      {
         _controller.ShowOrganizeStampsHelp();
      }
      protected virtual void Dispose(bool disposing)
      {
         // Disposes only the current token source; it neither cancels nor waits for the thumbnail
         // task, which is Shutdown's job.
         if (disposing && _cancelLoadStampsTokenSource != null)
         {
            _cancelLoadStampsTokenSource.Dispose();
         }
      }
      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }
   }
}
