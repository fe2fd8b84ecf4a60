/*
 * Hosts the editor's effects side panel. CreatePanelControls builds the effects view model and the
 * side panel view, binds them through a combined view model, and passes the controller and the
 * view to the base panel. SetSettingRegistryPath then restores the quick effects gallery height
 * from the current user's registry, and the finalizer writes it back. The other methods push
 * controller data into the shared effects view model: gallery items and color replacement,
 * spotlight and watermark settings.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using EditorDotNet.Panels;
using SnagitCommonDotNet.EffectVms;

using ObsaDexWin32 = TechSmith.Win32;
using EditorDotNet.SidePanel;

namespace EffectsPanel
{
    public class DotNetSidePanel : DotNetCommonPanel, ISidePanelInterop
    {
        EditorDotNet.EffectsPanel.SidePanelControls     _sidePanelControls;
        /// <summary>
        /// This is static, so each call to CreatePanelControls replaces the view model that every
        /// instance and GetEffectsPanelControlsVm see.
        /// </summary>
        private static EffectsPanelControlsVm           _effectsPanelVm;
        string _settingsPath;

        /// <summary>
        /// Saves the gallery height when the object is finalized. This needs _settingsPath to have
        /// been set and the view model to exist. The key is opened writable so the value can be
        /// stored.
        /// </summary>
        ~DotNetSidePanel()
        {
            using (var regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(_settingsPath, true))
            {
                ObsaDexWin32.RegistryHelper.SetDoubleValue(regkey, "QuickEffectsGalleryHeight", _effectsPanelVm.QuickEffectsGalleryHeight.Value);
            }
        }

        public static EffectsPanelControlsVm GetEffectsPanelControlsVm()
        {
            return _effectsPanelVm;
        }

        public void CreatePanelControls(IEffectsPanelController pEffectsPanelController)
        {
            _effectsPanelVm = new EffectsPanelControlsVm(pEffectsPanelController);
            _sidePanelControls = new EditorDotNet.EffectsPanel.SidePanelControls();
            var sidePanelVewModel = new SidePanelControlsVm
            {
                EffectsPanelVm = _effectsPanelVm,
                ProperitesPanelVm = ToolsManager.DotNetToolsManager.ViewModel,
            };

            _sidePanelControls.DataContext = sidePanelVewModel;
            
            SetPanelController(pEffectsPanelController);
            SetPanelControls(_sidePanelControls);
        }

        private void LoadRegistrySettings()
        {
            using (var regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(_settingsPath))
            {
               // Falls back to 132.0 when the value is absent. CreatePanelControls must run first,
               // because this writes into the static view model.
               _effectsPanelVm.QuickEffectsGalleryHeight = new GridLength(ObsaDexWin32.RegistryHelper.GetDoubleValue(regKey, "QuickEffectsGalleryHeight", 132.0));
            }
        }

        public void SetSettingRegistryPath(string path)
        {
            _settingsPath = path;
            LoadRegistrySettings();
        }
        
        public void LoadQuickEffectsGallery(InteropQuickEffectList quickEffectsGallery)
        {
            // Each interop item becomes a gallery item view model, and its HBITMAP is converted to
            // a WPF BitmapSource covering the whole bitmap. The new collection replaces the
            // previous gallery as a whole.
            var items = new ObservableCollection<QuickEffectGalleryItemVm>(
                quickEffectsGallery.Items.Select(item => new QuickEffectGalleryItemVm
                {
                    Id = item.Id,
                    Thumbnail = Imaging.CreateBitmapSourceFromHBitmap(item.HBitmap, System.IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions()),
                    EdgeEffectsProps = item.EdgeEffectsProps,
                    PageCurlEffectProps = item.PageCurlEffectProps,
                    PerspectiveX = item.PerspectiveX,
                    PerspectiveY = item.PerspectiveY,
                    ShadowEffectsProps = item.ShadowEffectsProps,
                    ShearX = item.ShearX,
                    ShearY = item.ShearY
                })
            );
            _effectsPanelVm.QuickEffectGallery = items;
        }
        public new void SetColorReplacementProps(EffectSettingsColorReplacement effectSettingsColorReplacement)
        {
            _effectsPanelVm.SetColorReplacementProps(effectSettingsColorReplacement);
        }

        public void SetSpotlightMagnifyProps(EffectSettingsSpotlightMagnify spotlightMagnifyProps)
        {
            _effectsPanelVm.SetSpotlightMagnifyProps(spotlightMagnifyProps);
        }

        public override Panels.PanelOrientation GetPanelOrientation()
        {
            return Panels.PanelOrientation.Vertical;
        }

        /// <summary>
        /// Assumes the current effect settings are watermark settings. After the path changes, the
        /// preview command is run again so the new file is shown.
        /// </summary>
        public void SetWatermarkFilePath(string filePath)
        {
            (_effectsPanelVm.CurrentEffectSettings as EffectSettingsWatermark).FilePath = filePath;
            _effectsPanelVm.PreviewEffectCommand.Execute(null);
        }

        public void SetWatermarkProps(EffectSettingsWatermark props)
        {
            _effectsPanelVm.SetWatermarkProps(props);
        }
    }
}
