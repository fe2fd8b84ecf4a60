/*
 * Shows a modal error message titled with the editor product name, offering one default OK button
 * that sets a true dialog result and closes the box.
 */
#region Using Directives

using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNetRes;
using System.Windows;
using WPFCommonViewModel.Command;

#endregion

namespace EditorDotNet
{
   public static class ErrorMessageDialog
   {
      public static void Show( string message )
      {
         var messageBox = new CustomMessageBox( message, Resources.EditorProductName, null, null );
         messageBox.AddButton( new ButtonVm()
         {
            Text = Resources.Ok,
            IsDefault = true,
            ClickedCommand = new RelayCommand( () =>
            {
               // The command's closure captures messageBox, so clicking OK marks and closes this
               // same box.
               messageBox.DialogResult = true;
               messageBox.Close();
            } )
         } );
         messageBox.ShowDialog();
      }
   }
}
