/*
 * Builds the tooltip text for a single tray item view model.
 */
namespace EditorDotNet.BottomPanel.Tray
{
  internal interface ITrayToolTipBuilder
  {
    string GetToolTip(TrayItemViewModel item);
  }
}
