/*
 * Extends the panel interop with a mobile transfer blocking popup, plus registration-changed and
 * draw-object-created notices.
 */
using CodeGeneration;
using Panels;

namespace EditorDotNet.TopPanel
{
  [GenerateInteropInterface]
  public interface ITopPanelInterop : IPanelInterop
  {
    void ShowBlockedByMobileTransferPopup();
    void RegistrationChanged();
    void DrawObjectCreated();
  }
}
