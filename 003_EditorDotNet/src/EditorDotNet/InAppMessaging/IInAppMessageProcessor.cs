/*
 * Checks the server for messages asynchronously, shows them, closes the banner and supplies its
 * view model.
 */
using System.Threading.Tasks;
namespace EditorDotNet.InAppMessaging
{
  public interface IInAppMessageProcessor
  {
    Task CheckForMessagesFromServerAsync();
    void ShowMessages();

    void CloseBanner();

    InAppMessagingBannerViewModel GetBannerViewModel();
  }
}
