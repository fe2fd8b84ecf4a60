/*
 * A view model for the delete-file confirmation dialog. Title and Message are computed from
 * RemoveFromLibrary, RecyclingBin and NumFiles, and each of those setters raises change
 * notifications for both so that bound text refreshes. DoNotPromptAgain is only stored and does
 * not affect the text.
 */
#region Using Directives

#endregion

using System.Windows;
using WPFCommonViewModel.ViewModel;

using SnagitCommonDotNetRes;

namespace EditorDotNet.DeleteFileDialog
{
   /// <summary>
   ///    View model for Delete File(s) dialog.
   /// </summary>
   public class DeleteFileVm : ViewModelBase
   {
      #region Member Variables

      private int _numFiles;
      private bool _recyclingBin;
      private bool _removeFromLibrary;
      private bool _doNotPromptAgain;

      #endregion

      #region Public Properties

      public string Title
      {
         get
         {
            // Removing from the library overrides the recycle and delete titles.
            if ( RemoveFromLibrary )
            {
               return Resources.RemoveFromLibraryDialogTitle;
            }
            return Resources.DeleteFileDialogTitle;
         }
      }

      public string Message
      {
         get
         {
            // Priority is library removal, then recycle bin, then plain delete; each case has a
            // singular and a plural form.
            if ( RemoveFromLibrary )
            {
               if ( NumFiles > 1 )
               {
                  // For example, NumFiles 3 puts 3 into the plural resource; 0 or 1 use the
                  // singular message.
                  return string.Format( Resources.RemoveFromLibraryMultipleMessage, NumFiles );
               }
               return Resources.RemoveFromLibrarySingleMessage;
            }

            if ( RecyclingBin )
            {
               if ( NumFiles > 1 )
               {
                  return string.Format( Resources.DeleteFileRecycleMultipleMessage, NumFiles );
               }
               return Resources.DeleteFileRecycleSingleMessage;
            }

            if ( NumFiles > 1 )
            {
               return string.Format( Resources.DeleteFileMultipleMessage, NumFiles );
            }
            return Resources.DeleteFileSingleMessage;
         }
      }

      public int NumFiles
      {
         get
         {
            return _numFiles;
         }
         set
         {
            // The dependent notifications are raised only when the value actually changed.
            if ( SetProperty( ref _numFiles, value ) )
            {
               OnPropertyChanged( nameof( Message ) );
               OnPropertyChanged( nameof( Title ) );
            }
         }
      }

      public bool RecyclingBin
      {
         get
         {
            return _recyclingBin;
         }
         set
         {
            if ( SetProperty( ref _recyclingBin, value ) )
            {
               OnPropertyChanged( nameof( Message ) );
               OnPropertyChanged( nameof( Title ) );
            }
         }
      }

      public bool RemoveFromLibrary
      {
         get
         {
            return _removeFromLibrary;
         }
         set
         {
            if ( SetProperty( ref _removeFromLibrary, value ) )
            {
               OnPropertyChanged( nameof( Message ) );
               OnPropertyChanged( nameof( Title ) );
            }
         }
      }

      public bool DoNotPromptAgain
      {
         get
         {
            return _doNotPromptAgain;
         }
         set
         {
            SetProperty( ref _doNotPromptAgain, value );
         }
      }

      #endregion
   }
}
