/*
 * Triggers message checks and display, and marks messaging as initialized.
 */
using CodeGeneration;
namespace EditorDotNet.InAppMessaging
{
  [GenerateInteropInterface]
  public interface IInAppMessagingInterop
  {
    void CheckForMessagesFromServer();
    void ShowMessages();
    void SetInitialized();
  }
}
