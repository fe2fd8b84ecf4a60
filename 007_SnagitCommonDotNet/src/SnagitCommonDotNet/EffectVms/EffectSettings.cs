/*
 * Defines the base view model for all effect settings, which XML serialization can round-trip
 * through the base type. Each concrete settings class derives from it and adds its own notifying
 * properties. EffectType maps the runtime class to an enum value by testing the type, so callers
 * can switch on the kind without casting. Clone gives a shallow copy that subclasses with nested
 * settings extend. The KeepControlOpenCommand is kept out of both binary and XML serialization, so
 * it must be reassigned after loading.
 */
using System;
using System.Xml.Serialization;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFCommonControls;

namespace SnagitCommonDotNet
{
    namespace EffectVms
    {
        /// <summary>
        /// Each XmlInclude lets XmlSerializer write and read that subclass where an EffectSettings
        /// is declared; a new settings class must be listed here or serializing it through the base
        /// type fails.
        /// </summary>
        [Serializable]
        [XmlInclude(typeof(EffectSettingsBorder))]
        [XmlInclude(typeof(EffectSettingsFilter))]
        [XmlInclude(typeof(EffectSettingsShadow))]
        [XmlInclude(typeof(EffectSettingsCaption))]
        [XmlInclude(typeof(EffectSettingsColorReplacement))]
        [XmlInclude(typeof(EffectSettingsScale))]
        [XmlInclude(typeof(EffectSettingsEdge))]
        [XmlInclude(typeof(EffectSettingsTrim))]
        [XmlInclude(typeof(EffectSettingsColorAdjustment))]
        [XmlInclude(typeof(EffectSettingsRotation))]
        [XmlInclude(typeof(EffectSettingsWatermark))]
        [XmlInclude(typeof(EffectSettingsSpotlightMagnify))]
        [XmlInclude(typeof(EffectSettingsPageCurl))]
        [XmlInclude(typeof(EffectSettingsPerspectiveShear))]
        [XmlInclude(typeof(EffectSettingsImageResolution))]
        public class EffectSettings : ViewModelBase
        {
            /// <summary>
            /// NonSerialized keeps the command out of binary serialization, matching the XmlIgnore
            /// on its property.
            /// </summary>
            [NonSerialized]
            private RelayCommand<bool> _keepControlOpenCommand;

            /// <summary>
            /// Clones this instance.
            /// </summary>
            /// <returns>EffectSettings.</returns>
            public virtual EffectSettings Clone()
            {
                // MemberwiseClone is shallow, so reference fields such as the command are shared
                // by original and copy; subclasses holding nested settings override this to copy
                // those too.
                return (EffectSettings) MemberwiseClone();
            }

            [XmlIgnore]
            public EffectType EffectType
            {
                get
                {
                    // The tests run in order and the first match wins, so a class derived from a
                    // listed one reports the earlier-tested type.
                    if (this is EffectSettingsFilter)
                    {
                        return EffectType.EffectFilter;
                    }

                    if (this is EffectSettingsBorder)
                    {
                        return EffectType.EffectBorder;
                    }

                    if (this is EffectSettingsShadow)
                    {
                        return EffectType.EffectShadow;
                    }

                    if (this is EffectSettingsCaption)
                    {
                        return EffectType.EffectCaption;
                    }

                    if (this is EffectSettingsColorReplacement)
                    {
                        return EffectType.EffectColorReplacement;
                    }
                    if (this is EffectSettingsScale)
                    {
                        return EffectType.EffectScale;
                    }
                    if (this is EffectSettingsEdge)
                    {
                        return EffectType.EffectEdge;
                    }

                    if (this is EffectSettingsTrim)
                    {
                        return EffectType.EffectTrim;
                    }

                    if (this is EffectSettingsColorAdjustment)
                    {
                        return EffectType.EffectColorAdjustment;
                    }

                    if (this is EffectSettingsRotation)
                    {
                        return EffectType.EffectRotation;
                    }

                    if (this is EffectSettingsWatermark)
                    {
                        return EffectType.EffectWatermark;
                    }

                    if (this is EffectSettingsSpotlightMagnify)
                    {
                        return EffectType.EffectSpotlightMagnify;
                    }

                    if (this is EffectSettingsPageCurl)
                    {
                        return EffectType.EffectPageCurl;
                    }
                    if (this is EffectSettingsPerspectiveShear)
                    {
                        return EffectType.EffectPerspectiveShear;
                    }

                    if (this is EffectSettingsImageResolution)
                    {
                        return EffectType.EffectImageResolution;
                    }

                    // Reached for a plain EffectSettings instance or any subclass not tested
                    // above.
                    return EffectType.EffectNone;
                }
            }

            [XmlIgnore]
            public RelayCommand<bool> KeepControlOpenCommand
            {
                get { return _keepControlOpenCommand; }
                // SetProperty stores the value through the base view model; PerspectiveShear
                // listens for this property's change to push the command into its nested settings.
                set { SetProperty(ref _keepControlOpenCommand, value); }
            }
        }
    }
}
