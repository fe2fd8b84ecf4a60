using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace EditorDotNet
{
   public partial class StampGalleryManager
   {
      /// <summary>
      /// Fills a category with its stamps once: asks the host to load each stamp file (the host answers by adding a quickstyle per
      /// stamp through IQuickstylesPaintProperties.AddToStampGroup), marks the category loaded, then loads the thumbnails in the background.
      /// Store/stock categories list their stamps in packageinfo.json; custom categories are the stamp files in their folder.
      /// </summary>
      public void LoadStampGallery(StampListVm category)
      {
         // Null or already loaded categories are skipped. Clearing Loaded, as a reload or install
         // does, forces a refill.
         if (category == null || category.Loaded)
         {
            return;
         }

         // A running thumbnail task is stopped before the quickstyles are cleared and refilled.
         CancelLoadGalleryThumbnails();
         lock (_lockGallery)
         {
            category.Quickstyles.Clear();
            foreach (var (directory, stamps) in StampFilesOf(category))
            {
               // The host adds the quickstyles during this call, inside the lock the thumbnail
               // task also takes for its snapshot.
               _controller.LoadStampCategory(directory, stamps);
            }

            category.Loaded = true;
            category.LoadedThumbnails = false;
         }

         LoadStampGalleryThumbnails(category);
      }

      /// <summary>The stamp files of a category, per folder (full paths).</summary>
      internal IEnumerable<(string Directory, List<string> Stamps)> StampFilesOf(StampListVm category)
      {
         // When a category has packages, only they count and StampDirectory is not read.
         if (category.StampPackages != null && category.StampPackages.Count > 0)
         {
            // Packages without a directory are skipped. A package with no stamps still yields its
            // folder with an empty list.
            foreach (var package in category.StampPackages.Where(p => p?.Directory != null))
            {
               var stamps = (package.Stamps ?? new List<Stamps.StampPackageItem>())
                            .Where(item => !string.IsNullOrEmpty(item?.Filename))
                            .Select(item => Path.Combine(package.Directory, item.Filename))
                            .ToList();
               yield return (package.Directory, stamps);
            }

            yield break;
         }

         if (string.IsNullOrEmpty(category.StampDirectory) || !_directory.Exists(category.StampDirectory))
         {
            yield break;
         }

         var extensions = GetStampFileTypeExtensions();
         // Extensions are matched ignoring case, and types flagged in StampTypes are never listed.
         // Files are sorted by name, ignoring case, in the current culture.
         var files = _directory.GetFiles(category.StampDirectory, "*")
                               .Where(file => extensions.Contains(Path.GetExtension(file)?.ToLowerInvariant()))
                               .OrderBy(file => Path.GetFileName(file), StringComparer.CurrentCultureIgnoreCase)
                               .ToList();
         yield return (category.StampDirectory, files);
      }
   }
}
