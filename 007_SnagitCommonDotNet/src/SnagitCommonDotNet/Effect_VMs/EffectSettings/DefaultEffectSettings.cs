/*
 * Keeps one prototype settings object per effect type and returns a clone of it on request. The
 * static constructor fills the map once, before FromType first runs. FromType returns the result
 * of Clone on the stored prototype, so callers never receive the shared instance itself. The edge
 * prototype is the only one given values beyond its constructor's.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WPFCommonControls;

namespace SnagitCommonDotNet.EffectVms
{
    /// <summary>
    /// Provides a mapping between effect types and default effect settings.
    /// </summary>
    public static class DefaultEffectSettings
    {
        /// <summary>
        /// Looks up the prototype and returns its Clone. A type with no entry in the map makes the
        /// Dictionary indexer throw KeyNotFoundException.
        /// </summary>
        public static EffectSettings FromType(EffectType effectType)
        {
            return EffectTypeToEffectSettingsMap[effectType].Clone();
        }

        #region Member Variables

        /// <summary>
        /// Written only by the static constructor and read afterwards by FromType, so every caller
        /// shares the same sixteen prototypes.
        /// </summary>
        private static readonly Dictionary<EffectType, EffectSettings> EffectTypeToEffectSettingsMap;
        #endregion

        /// <summary>
        /// Add throws on a repeated key, so listing an effect type twice would make the type
        /// initializer fail and leave the class unusable.
        /// </summary>
        static DefaultEffectSettings()
        {
            EffectTypeToEffectSettingsMap = new Dictionary<EffectType, EffectSettings>();

            EffectTypeToEffectSettingsMap.Add(EffectType.EffectNone, new EffectSettings());
            EffectTypeToEffectSettingsMap.Add(EffectType.EffectFilter, new EffectSettingsFilter());
            EffectTypeToEffectSettingsMap.Add(EffectType.EffectBorder, new EffectSettingsBorder());
            EffectTypeToEffectSettingsMap.Add(EffectType.EffectShadow, new EffectSettingsShadow());
            EffectTypeToEffectSettingsMap.Add(EffectType.EffectCaption, new EffectSettingsCaption());
            EffectTypeToEffectSettingsMap.Add(EffectType.EffectColorReplacement, new EffectSettingsColorReplacement());
            EffectTypeToEffectSettingsMap.Add(EffectType.EffectScale, new EffectSettingsScale());

            // The edge prototype starts with Bottom and Right selected, so every clone from
            // FromType(EffectType.EffectEdge) starts with those two directions.
            var edgeEffectSettings = new EffectSettingsEdge
            {
                Directions = new ObservableCollection<Direction>
                {
                    Direction.Bottom,
                    Direction.Right
                }
            };

            EffectTypeToEffectSettingsMap.Add(EffectType.EffectEdge, edgeEffectSettings);
            EffectTypeToEffectSettingsMap.Add(EffectType.EffectTrim, new EffectSettingsTrim());
            EffectTypeToEffectSettingsMap.Add(EffectType.EffectColorAdjustment, new EffectSettingsColorAdjustment());
            EffectTypeToEffectSettingsMap.Add(EffectType.EffectRotation, new EffectSettingsRotation());
            EffectTypeToEffectSettingsMap.Add(EffectType.EffectWatermark, new EffectSettingsWatermark());

            var spotlightMagnifyEffectSettings = new EffectSettingsSpotlightMagnify();
            EffectTypeToEffectSettingsMap.Add(EffectType.EffectSpotlightMagnify, spotlightMagnifyEffectSettings);
            EffectTypeToEffectSettingsMap.Add(EffectType.EffectPageCurl, new EffectSettingsPageCurl());
            EffectTypeToEffectSettingsMap.Add(EffectType.EffectPerspectiveShear, new EffectSettingsPerspectiveShear());
            EffectTypeToEffectSettingsMap.Add(EffectType.EffectImageResolution, new EffectSettingsImageResolution());
        }

    }
}
