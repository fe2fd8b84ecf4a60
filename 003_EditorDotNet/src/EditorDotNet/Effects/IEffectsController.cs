using System.Collections.Generic;
using CodeGeneration;
using SnagitCommonDotNet.EffectVms;

namespace EditorDotNet.Effects
{
  [GenerateInteropController]
  public interface IEffectsController
  {
    /// <summary>
    /// Perform the preview effect for the active effect.
    /// </summary>
    void ApplyEffect();

    /// <summary>
    /// Canels the effect that is being previewed.
    /// </summary>
    void CancelEffect();

    /// <summary>
    /// Applies the Quick Effect.
    /// </summary>
    /// <param name="effectId"></param>
    void ApplyQuickEffect(string effectId);
    void UpdateGalleryOrder(IEnumerable<InteropQuickEffect> gallery);

    /// <summary>
    /// Add the active one to the gallery.
    /// </summary>
    void AddToQuickEffects();

    /// <summary>
    /// Delete a user added Quick Effect
    /// </summary>
    /// <param name="effectId"></param>
    void DeleteQuickEffect(string effectId);

    /// <summary>
    /// Previews the quick effect in the canvas.
    /// </summary>
    /// <param name="effectId"></param>
    void ShowQuickEffectLivePreview(string effectId);

    /// <summary>
    /// Used to cancel the live preview (effect not applied).
    /// </summary>
    void CancelLivePreview();

    /// <summary>
    /// Select an effect, perform common prep.
    /// </summary>
    /// <param name="effectType"></param>
    /// <returns></returns>
    bool PrepareToPreviewEffect(EffectType effectType);

    /// <summary>
    /// Checks if a particular effect is allowed to be applied
    /// </summary>
    /// <param name="effectType"></param>
    /// <returns></returns>
    bool CanApplyEffect(EffectType effectType);

    /// <summary>
    /// Removes all user added Quick Effects and display the default ones again.
    /// </summary>
    void RestoreDefaultQuickEffects();

    bool CanCommitRotation();
    bool CanPreviewRotation();
    void PreviewRotation(int angle, bool resizeCanvas);
    void PreviewEffect(EffectSettings effectProps);
    void CommitBorderEffect();
    void CommitEdgeEffect();
    void CommitPerspectiveShearEffect();
    void CommitPageCurlEffect();
    void CommitShadowEffect();
    string SelectWatermarkFile();
    void HelpEffects();
    void EffectApplied(EffectType effectType);
    void QuickEffectApplied();
  }
}
