/*
 * Code-behind for the delete-file confirmation window; only the Yes handler sets a result.
 */
#region Using Directives

#endregion

using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

using System.Windows;

using SnagitCommonDotNetRes;

namespace EditorDotNet.DeleteFileDialog
{
   /// <summary>
   ///    Interaction logic for DeleteFileDialogWindow.xaml
   /// </summary>
   public partial class DeleteFileDialogWindow : Window
   {
      #region Constructors and Destructors

      public DeleteFileDialogWindow()
      {
         InitializeComponent();
      }

      #endregion

      private void OnYes( object sender, RoutedEventArgs e )
      {
         // Setting DialogResult closes a modal window, and ShowDialog then returns true.
         DialogResult = true;
      }
   }
}
