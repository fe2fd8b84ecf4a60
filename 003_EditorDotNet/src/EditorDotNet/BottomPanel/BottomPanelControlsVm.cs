/*
 * Groups the footer and tray view models into one read-only object, so the bottom panel's XAML can
 * bind to both.
 */
using EditorDotNet.BottomPanel.Footer;
using EditorDotNet.BottomPanel.Tray;
using WPFCommonViewModel.ViewModel;

namespace EditorDotNet.BottomPanel;

internal sealed class BottomPanelControlsVm : ViewModelBase
{
    public FooterViewModel FooterVm { get; }

    public TrayViewModel TrayVm { get; }

    public BottomPanelControlsVm(FooterViewModel footerVm, TrayViewModel trayVm) =>
        (FooterVm, TrayVm) = (footerVm, trayVm);
}
