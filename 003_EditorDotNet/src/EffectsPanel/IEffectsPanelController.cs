/*
 * Declares the operations an effects-panel controller exposes on top of IPanelController, as a
 * contract with no behaviour of its own. Several effects come as a pair: a Preview method taking a
 * settings object and a Commit method taking none. Color replacement, spotlight/magnify and
 * watermark instead pass the settings to Commit as well and add a parameterless Update method.
 */
using System;
using CodeGeneration;
using Panels;
using SnagitCommonDotNet.EffectVms;

namespace EffectsPanel
{
    [GenerateInteropController]
    public interface IEffectsPanelController : IPanelController
    {
        #region Effect Methods

        void ApplyEffect();
        void CancelEffect();
        /// <summary>
        /// Quick effects are addressed by a string id, which ApplyQuickEffect, DeleteQuickEffect
        /// and ShowQuickEffectLivePreview share, while AddToQuickEffects takes no argument.
        /// </summary>
        void ApplyQuickEffect(String effectId);
        void UpdateGalleryOrder(InteropQuickEffectList gallery);

        void AddToQuickEffects();
        void DeleteQuickEffect(String effectId);
        void ShowQuickEffectLivePreview(String effectId);
        void CancelLivePreview();
        /// <summary>
        /// These two take an EffectType and are the only members here that return a value.
        /// </summary>
        bool PrepareToPreviewEffect(EffectType effectType);
        bool CanApplyEffect(EffectType effectType);
        void RestoreDefaultQuickEffects();



        #region Border Effect
        void PreviewBorder(EffectSettingsBorder borderProps);
        void CommitBorderEffect();
        #endregion

        #region Edge Effect
        void PreviewEdge(EffectSettingsEdge edgeProps);
        void CommitEdgeEffect();

        #endregion

        #region PerspectiveShear Effect
        void PreviewPerspectiveShear(EffectSettingsPerspectiveShear perspectiveShearProps);
        void CommitPerspectiveShearEffect();
        #endregion

        #region PageCurl Effect
        void PreviewPageCurl(EffectSettingsPageCurl pageCurlProps);
        void CommitPageCurlEffect();
        #endregion

        #region Shadow Effect
        void PreviewShadow(EffectSettingsShadow shadowProps);
        void CommitShadowEffect();

        #endregion

        #region Filter Effect
        /// <summary>
        /// Filter has no settings class and takes a FilterType plus a single int, with no Commit
        /// counterpart in this interface.
        /// </summary>
        void PreviewFilter(FilterType filterType, int filterProp);
        #endregion

        #region Color Adjustment
        void PreviewColorAdjustment(EffectSettingsColorAdjustment colorAdjustmentProps);
        #endregion

        #region Color Replacement
        void UpdateColorReplacementProps();
        void PreviewColorReplacement(EffectSettingsColorReplacement effectSettingsColorReplacement);
        void CommitColorReplacementProps(EffectSettingsColorReplacement effectSettingsColorReplacement);
        #endregion

        #region Spotlight and magnify
        void UpdateSpotlightMagnifyProps();
        void PreviewSpotlightMagnify(EffectSettingsSpotlightMagnify spotlightMagnifyProps);
        void CommitSpotlightMagnifyProps(EffectSettingsSpotlightMagnify spotlightMagnifyProps);
        #endregion

        #region Watermark
        void ShowWatermarkFileDialog();
        void UpdateWatermarkProps();
        void PreviewWatermark(EffectSettingsWatermark watermarkProps);
        void CommitWatermarkProps(EffectSettingsWatermark watermarkProps);
        #endregion

        void HelpEffects();
        #endregion
        void EffectApplied(EffectType effectType);
        void QuickEffectApplied();
    }
}
