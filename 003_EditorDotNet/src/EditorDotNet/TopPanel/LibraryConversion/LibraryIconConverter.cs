/*
 * Renders .ico files from the data store's WebSiteIcons and AppIcons folders to PNG files under
 * the web and app subfolders of the library metadata directory. Both lists are built lazily,
 * sorted by size and then creation time, largest and newest first, and each source is paired with
 * a target path. A pair is skipped if its target already exists, so when several sources map to
 * one target the larger, newer file is tried first. A failure on any icon is swallowed and the
 * loop moves on.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;
using EditorDotNet.Utils;
using Library;
using SnagitCommonDotNet.Utilities.Wrappers;

namespace EditorDotNet.TopPanel.LibraryConversion
{
   public class LibraryIconConverter : ILibraryIconConverter
   {
      private readonly IEditorStateManagerInterop _editorState;
      private readonly ILibraryStore _libraryStore;
      private readonly IDirectory _directory;
      private readonly IFileAccessor _file;
      private readonly CreateBitmap _createBitmap;
      private const string APP_SUBDIR = "app";
      private const string WEB_SUBDIR = "web";
      public LibraryIconConverter(
         IEditorStateManagerInterop editorState,
         ILibraryStore libraryStore,
         IDirectory directory,
         IFileAccessor file)
         : this(
            editorState,
            libraryStore,
            directory,
            file,
            () => new BitmapImageWrapper(new BitmapImage()))
      {
      }

      /// <summary>
      /// Takes the bitmap factory directly; the public constructor supplies one that wraps a new
      /// BitmapImage on each call.
      /// </summary>
      internal LibraryIconConverter(
         IEditorStateManagerInterop editorState,
         ILibraryStore libraryStore,
         IDirectory directory,
         IFileAccessor file,
         CreateBitmap createBitmap)
      {
         _editorState = editorState;
         _libraryStore = libraryStore;
         _directory = directory;
         _file = file;
         _createBitmap = createBitmap;
      }

      public void ConvertIcons(string restoreDataStorePath = "")
      {
         // A null or empty argument falls back to the editor's current data store path.
         var dataStorePath = string.IsNullOrEmpty(restoreDataStorePath)
            ? _editorState.DataStorePath
            : restoreDataStorePath;
         var metadataPath = _libraryStore.LibraryMetadataDirectory;
         // Creating both subfolders first gives every target file written below an existing parent
         // folder.
         string[] subdirectories = { APP_SUBDIR, WEB_SUBDIR };
         foreach (var subdirectory in subdirectories)
         {
            _directory.CreateDirectoryIfItDoesntExist(
               Path.Combine(
                  metadataPath,
                  subdirectory));
         }
         var webSiteIcons =
            _directory
               .GetFileInfo(Path.Combine(dataStorePath, "WebSiteIcons"))
               .Where(
                  info => info.Extension == ".ico")
               .OrderByDescending(info => info.Length)
               .ThenByDescending(info => info.CreationTimeUtc)
               .Select(
                  info => (
                        info.FullName,
                        Path.Combine(
                           metadataPath,
                           WEB_SUBDIR,
                           Path.ChangeExtension(
                              info.Name,
                              "png"))));
         var appIcons =
            _directory
               .GetFileInfo(Path.Combine(dataStorePath, "AppIcons"))
               .Where(
                  info => info.Extension == ".ico")
               .OrderByDescending(info => info.Length)
               .ThenByDescending(info => info.CreationTimeUtc)
               .Select(
                  info => (
                        info.FullName,
                        Path.Combine(
                           metadataPath,
                           APP_SUBDIR,
                           Path.ChangeExtension(
                              info.Name.Split('.').Skip(2).FirstOrDefault() ?? string.Empty,
                              "png"))));

         var allIcons = webSiteIcons.Concat(appIcons);

         // The deferred queries run here, so each existence check also sees files written earlier
         // in this same loop.
         foreach (var (imagePath, metadataFile) in allIcons)
         {
            if (_file.Exists(metadataFile))
            {
               continue;
            }

            try
            {
               // A fresh bitmap is made for each icon, and BeginInit/EndInit frame the UriSource
               // assignment so the image loads from the source path.
               var iconToRender = _createBitmap();
               iconToRender.BeginInit();
               iconToRender.UriSource = new Uri(imagePath);
               iconToRender.EndInit();
               using (var writer =
                      _file.CreateStream(metadataFile, FileMode.Create))
               {
                  // Writes a single PNG frame. When the wrapper has no image, the stream is still
                  // opened but nothing is encoded into it.
                  if (iconToRender.Image != null)
                  {
                     new PngBitmapEncoder
                     {
                           Frames = { BitmapFrame.Create((BitmapSource)iconToRender.Image) },
                     }.Save(writer);
                  }
               }
            }
            catch
            {
            }
         }
      }
   }
}
