#region using

using System;
using SnagitCommonDotNet.Registry;
using SnagitCommonDotNet.Utilities;
using SnagitCommonDotNetRes;

#endregion

namespace EditorDotNet.Utils
{
   /// <summary>
   ///    Provides a framework for handling special circumstances in the snagit
   ///    editor. When removing layers a user is subject to change in the project.
   ///    In this case we present ourselves here asking if the user really wants
   ///    to perform this action.
   /// </summary>
   public class AskToProceed
   {
      #region Member Variables

      private readonly string _question;
      private readonly string _message;
      private readonly string _title;

      #endregion

      #region Constructors and Destructors

      /// <summary>
      ///    A dialog that asks the user if they want to proceed with some action.
      /// </summary>
      /// <param name="question">The big bold question text.</param>
      /// <param name="message">The descriptive message text.</param>
      /// <param name="title">The dialog forms title.</param>
      public AskToProceed( string question, string message, string title )
      {
         _question = question;
         _message = message;
         _title = title;
      }
      #endregion

      #region Public Properties

      /// <summary>
      ///    Sets the text for the proceed button. This is optional, the default is "OK".
      /// </summary>
      public string ProceedButtonText { get; set; }

      /// <summary>
      ///    Sets the setting used to determine if the nag will be shown.
      /// </summary>
      public BoolItem? NoNagSetting { get; set; }

      #endregion

      #region Public Methods and Operators
      /// <summary>
      ///    Prompt the user to proceed with some action.
      /// </summary>
      /// <returns><code>true</code> if the user confirms, otherwise <code>false</code>.</returns>
      public bool Prompt()
      {
         // If the user earlier ticked "don't show again", the stored setting skips the dialog and
         // counts as confirmation.
         if ( NoNagSetting != null )
         {
            if ( RegistryConfig.GetValue( NoNagSetting.Value ) )
            {
               return true;
            }
         }
         // The checkbox is offered only when there is a setting to save it to.
         var r = new VersatileCustomMessageBox( _message, _title, _question, null )
         {
            EnableDontShowAgainCheck = NoNagSetting != null
         };

         // Convert.ToUInt16(true) is 1 and false is 0. ShowDialog returns the chosen button's id,
         // which Convert.ToBoolean maps back to true or false. A null or empty ProceedButtonText
         // falls back to Resources.Ok.
         r.AddButton( string.IsNullOrEmpty( ProceedButtonText ) ? Resources.Ok : ProceedButtonText, ( uint )Convert.ToUInt16( true ), false, true );
         r.AddButton( Resources.CancelButtonText, ( uint )Convert.ToUInt16( false ), true, false );
         var ret = Convert.ToBoolean( r.ShowDialog() );
         // The choice is saved only on confirmation, so ticking the box and then cancelling keeps
         // the prompt.
         if ( ret && NoNagSetting != null && r.DontShowAgainChecked )
         {
            RegistryConfig.SetValue( NoNagSetting.Value, true );
         }
         return ret;
      }
      #endregion
   }
}
