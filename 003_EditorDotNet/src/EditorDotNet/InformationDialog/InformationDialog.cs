/*
 * Shows a modal information dialog with a title and message, owned by the parent window resolved
 * from the dependency container.
 */
#region Using Directives

using System.Windows;

using SnagitCommonDotNet.Utilities;
using static TechSmith.DependencyInjection.Dependency;

#endregion

namespace EditorDotNet.InformationDialog
{
   /// <summary>
   ///    Service for showing an information dialog.
   /// </summary>
   public class InformationDialog : IInformationDialog
   {
      #region Methods

      public void Show( string title, string message )
      {
         var parentWrapper = DependencyContainer.Resolve<IParentWindowWrapper>();
         var dialog = new InformationDialogContent( title, message );
         // The resolved parent handle makes the dialog modal to that window.
         ExtensionMethods.ShowDialog( dialog, parentWrapper.Handle );
      }

      #endregion
   }
}
