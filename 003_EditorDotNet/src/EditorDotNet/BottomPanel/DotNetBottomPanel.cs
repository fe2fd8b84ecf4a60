/*
 * Builds the bottom panel from a controller, a footer and a tray. The footer's and tray's models
 * are wrapped in one view model, the controller is registered, and then the WPF controls built on
 * that view model are installed. The panel reports that it sizes to its content, with
 * PanelSizing.Width as its sizing mode.
 */
using Panels;
using EditorDotNet.Panels;
using EditorDotNet.BottomPanel.Footer;
using EditorDotNet.BottomPanel.Tray;
using System.Windows.Forms;
using WPFCommonControls;
using TechSmith.Win32;
using ZoomAndPanCanvasLib;
using TechSmith.PredefinedColors;
using Color = System.Windows.Media.Color;

namespace EditorDotNet.BottomPanel;

internal sealed class DotNetBottomPanel : DotNetCommonPanel, IBottomPanelInterop, IPanelInterop
{
    public DotNetBottomPanel(
        IBottomPanelController controller,
        IFooter footer,
        ITray tray)
    {
        BottomPanelControlsVm bottomPanelControlsVm = new BottomPanelControlsVm(
            footer.Model,
            tray.Model
        );
        SetPanelController(controller);
        SetPanelControls(new BottomPanelControls(bottomPanelControlsVm));
    }

    public override bool IsPanelSizeToContent() => true;

    public override PanelSizing GetPanelSizing() => PanelSizing.Width;
}
