/*
 * Maps a file system item view model to the icon that a WPF binding shows for it. The constructor
 * turns each embedded GDI+ bitmap into a WPF BitmapSource once, so every Convert call hands back
 * one of these cached images. Convert returns a loading icon for placeholders, nothing for
 * unselectable items, a folder icon chosen by the UseGoogleDriveIcons setting and the shared flag,
 * or a file icon chosen by extension.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using FileSystemUI.Properties;
using FileSystemUI.ViewModels;

namespace FileSystemUI.Converters
{
  public class FileSystemFileToImageConverter : IValueConverter
  {
    /// <summary>
    /// GetHbitmap gives the caller a new GDI handle, and this import is used to free it.
    /// </summary>
    [DllImport("gdi32")]
    private static extern int DeleteObject(IntPtr o);

    private readonly BitmapSource _driveFolderIcon;
    private readonly BitmapSource _sharedFolderIcon;

    private readonly BitmapSource _imageIcon;
    private readonly BitmapSource _videoIcon;
    private readonly BitmapSource _audioIcon;
    private readonly BitmapSource _genericIcon;
    private readonly BitmapSource _loadingIcon;
    private readonly BitmapSource _genericFolderIcon;

    public FileSystemFileToImageConverter()
    {
      _driveFolderIcon = LoadBitmap(Resources.DriveFolderIcon);
      _genericFolderIcon = LoadBitmap(Resources.GenericFolderIcon);
      _sharedFolderIcon = LoadBitmap(Resources.DriveSharedFolderIcon);
      _imageIcon = LoadBitmap(Resources.DriveImageIcon);
      _videoIcon = LoadBitmap(Resources.DriveVideoIcon);
      _audioIcon = LoadBitmap(Resources.DriveAudioIcon);
      _genericIcon = LoadBitmap(Resources.DriveGenericIcon);
      _loadingIcon = LoadBitmap(Resources.LoadingIcon);
    }

    private static BitmapSource LoadBitmap(System.Drawing.Bitmap source)
    {
      var ip = source.GetHbitmap();
      BitmapSource bs;
      try
      {
        bs = Imaging.CreateBitmapSourceFromHBitmap(
          ip, IntPtr.Zero, Int32Rect.Empty,
          BitmapSizeOptions.FromEmptyOptions());
      }
      finally
      {
        // Running in finally means a failed conversion still releases the GDI handle.
        DeleteObject(ip);
      }

      return bs;
    }

    private BitmapSource ExtensionToBitmap(string extension)
    {
      // Every dot is removed and the text is lowercased, so ".MP4" becomes "mp4", while "tar.gz"
      // becomes "targz" and falls to the generic icon.
      var ext = extension.Replace(".", string.Empty).ToLowerInvariant();
      var result = _imageIcon;

      switch (ext)
      {
        case "avi":
        case "camrec":
        case "mpg":
        case "mp4":
        case "mov":
        case "mpeg":
        case "wmv":
        case "swf":
          result = _videoIcon;
          break;
        case "wav":
        case "mp3":
        case "wma":
          result = _audioIcon;
          break;
        case "png":
        case "jpg":
        case "jpeg":
        case "bmp":
        case "gif":
        case "tif":
        case "svg":
        case "emf":
        case "eps":
        case "wmf":
        case "tga":
        case "ras":
        case "os2":
        case "wfx":
        case "psd":
        case "ico":
        case "cur":
        case "snag":
        case "wpg":
          result = _imageIcon;
          break;
        // Any unlisted extension, including an empty one, gets the generic icon.
        default:
          result = _genericIcon;
          break;
      }

      return result;
    }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // Only FileSystemFolderViewModel values are handled; anything else, including null, yields
      // no image.
      var fileSystemItem = value as FileSystemFolderViewModel;

      if (fileSystemItem == null)
        return null;

      // The placeholder check comes first, so a loading row gets its icon whatever its
      // IsSelectable value is.
      if (fileSystemItem.IsLoadingPlaceholder)
        return _loadingIcon;

      if (!fileSystemItem.IsSelectable)
        return null;

      // Folders get the generic folder icon unless UseGoogleDriveIcons is set, in which case
      // IsShared chooses the shared or plain drive folder icon; any other Type goes through
      // ExtensionToBitmap.
      return fileSystemItem.Type == FileSystemFolderViewModel.FileType.Folder ? FileSystemFileDialog.UseGoogleDriveIcons 
        ? (fileSystemItem.IsShared ? this._sharedFolderIcon : this._driveFolderIcon) : this._genericFolderIcon 
        : this.ExtensionToBitmap(fileSystemItem.Extension);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      // The conversion is one-way, and an image cannot be mapped back to an item.
      throw new NotSupportedException();
    }
  }
}
