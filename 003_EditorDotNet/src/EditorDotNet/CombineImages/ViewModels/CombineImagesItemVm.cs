/*
 * Holds one image of the combine dialog: its path, a thumbnail, a label showing the file's
 * creation time, a description and a 1-based position number. Every property raises change
 * notifications, and the dialog recalculates its canvas warning on any change except to
 * OrdinalLabel or IsEnabled.
 */
using System.Windows.Media.Imaging;
using WPFCommonViewModel.ViewModel;
using EditorDotNet.Thumbnail;
// using SnagitCommonDotNet.Image; (no such namespace; one would hide System.Drawing.Image/System.Diagnostics.Debug in 007)
using System.IO;
using System.Globalization;

namespace EditorDotNet.CombineImages.ViewModels
{
   public class CombineImagesItemVm : ViewModelBase
   {
      private string _imageFilePath;

      private string _label;

      private string _description = string.Empty;

      private BitmapSource _thumbnail;

      private int _ordinalLabel;

      private bool _isEnabled = true;

      /// <summary>
      /// The thumbnail and label are produced once here from the path and are not refreshed if
      /// ImageFilePath later changes.
      /// </summary>
      public CombineImagesItemVm(string imageFilePath, IThumbnailHelper thumbnailHelper, int ordinalLabel)
      {
         ImageFilePath = imageFilePath;
         Label = GetInfo(imageFilePath);
         Thumbnail = thumbnailHelper.GetThumbnailForDocument(imageFilePath);
         OrdinalLabel = ordinalLabel;
      }

      public string ImageFilePath
      {
         get
         {
            return _imageFilePath;
         }
         set
         {
            SetProperty(ref _imageFilePath, value);
         }
      }

      public string Label
      {
         get
         {
            return _label;
         }
         set
         {
            SetProperty(ref _label, value);
         }
      }

      public string Description
      {
         get
         {
            return _description;
         }
         set
         {
            SetProperty(ref _description, value);
         }
      }

      public BitmapSource Thumbnail
      {
         get
         {
            return _thumbnail;
         }
         set
         {
            SetProperty(ref _thumbnail, value);
         }
      }

      public int OrdinalLabel
      {
         get
         {
            return _ordinalLabel;
         }
         set
         {
            SetProperty(ref _ordinalLabel, value);
         }
      }

      public bool IsEnabled
      {
         get
         {
            return _isEnabled;
         }
         set
         {
            SetProperty(ref _isEnabled, value);
         }
      }

      /// <summary>
      /// Formats the creation time with the current UI culture's full date-and-time pattern, so the
      /// label text follows the user's language settings.
      /// </summary>
      private static string GetInfo(string imageFilePath)
      {
         var fileInfo = new FileInfo(imageFilePath);
         return fileInfo.CreationTime.ToString(CultureInfo.CurrentUICulture.DateTimeFormat.FullDateTimePattern);
      }
   }
}
