/*
 * Code-behind for the information dialog, which fills its title and body controls from constructor
 * arguments.
 */
#region Using Directives

using System;

using System.Windows;
using System.Windows.Controls;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNetRes;

#endregion

namespace EditorDotNet.InformationDialog
{
   /// <summary>
   ///    Interaction logic for InformationDialogContent.xaml
   /// </summary>
   public partial class InformationDialogContent
   {
      #region Constructors

      public InformationDialogContent( string titleText, string bodyText )
      {
         InitializeComponent();
         // TitleText takes Content and BodyText takes Text, so the two controls are of different
         // kinds.
         TitleText.Content = titleText;
         BodyText.Text = bodyText;
      }

      #endregion

      #region Methods

      /// <summary>
      /// Lets a caller show this dialog under its own window handle, instead of the resolved parent
      /// that InformationDialog.Show uses.
      /// </summary>
      public void ShowInformationDialog( IntPtr parentHandle )
      {
         ExtensionMethods.ShowDialog( this, parentHandle );
      }

      #endregion
   }
}
