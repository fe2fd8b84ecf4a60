/*
 * Declares the calls made into the panel side: CreatePanelControls receives the
 * IEffectsPanelController, and the setters hand over the quick-effects gallery, a registry path, a
 * watermark file path and the same settings types that the controller's color replacement,
 * spotlight/magnify and watermark methods take.
 */
using CodeGeneration;
using Panels;
using SnagitCommonDotNet.EffectVms;

namespace EffectsPanel
{
    [GenerateInteropInterface]
    public interface ISidePanelInterop : IPanelInterop
    {
        void CreatePanelControls(IEffectsPanelController pEffectsPanelController);

        void SetSettingRegistryPath(string path);

        void LoadQuickEffectsGallery(InteropQuickEffectList quickEffectsGallery);

        void SetColorReplacementProps(EffectSettingsColorReplacement effectSettingsColorReplacement);

        #region Spotlight and magnify
        void SetSpotlightMagnifyProps(EffectSettingsSpotlightMagnify spotlightMagnifyProps);
        #endregion

        #region Watermark
        void SetWatermarkFilePath(string filePath);
        void SetWatermarkProps(EffectSettingsWatermark props);
        #endregion
    }
}
