/*
 * Extends the panel controller with print preview commands, most of which have a matching enabled
 * check; Print and Close have none. It also adds a customize-panel notice and a
 * copy-all-to-clipboard call that returns a bool.
 */
using CodeGeneration;
using Panels;

namespace EditorDotNet.TopPanel
{
  [GenerateInteropController]
  public interface ITopPanelController : IPanelController
  {
    void PrintPreviewPrint();
    void PrintPreviewPageSetup();
    void PrintPreviewNumPageToggle();
    void PrintPreviewPrevPage();
    void PrintPreviewNextPage();
    void PrintPreviewZoomIn();
    void PrintPreviewZoomOut();
    void PrintPreviewClose();
    bool PrintPreviewPageSetupEnabled();
    bool PrintPreviewNumPageToggleEnabled();
    bool PrintPreviewPrevPageEnabled();
    bool PrintPreviewNextPageEnabled();
    bool PrintPreviewZoomInEnabled();
    bool PrintPreviewZoomOutEnabled();
    void CustomizePanelOpened();
    bool CopyAllToClipboard();
  }
}
