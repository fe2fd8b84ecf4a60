/*
 * Holds settings for a perspective or shear distortion, plus a nested border and shadow that start
 * out neutral. The object subscribes to its own PropertyChanged so that a new
 * KeepControlOpenCommand is handed down to both nested settings. The Border and Shadow setters do
 * the same when they are replaced. Changing Type resets both offsets and re-announces the allowed
 * range, because each type has different bounds. Clone copies the nested settings and rewires the
 * change handler to the copy.
 */
using System;
using System.ComponentModel;

namespace SnagitCommonDotNet
{
    namespace EffectVms
    {
        [Serializable]
        public class EffectSettingsPerspectiveShear : EffectSettings
        {
            private PerspectiveType _type;
            private double _horizontal;
            private double _vertical;
            private EffectSettingsBorder _border;
            private EffectSettingsShadow _shadow;

            public EffectSettingsPerspectiveShear()
            {
                // The nested border starts with zero width and a black color, and the shadow with
                // zero size.
                Border = new EffectSettingsBorder
                {
                    Width = 0.0,
                    MainColor = new InteropColor
                    {
                        Red = 0,
                        Green = 0,
                        Blue = 0
                    }
                };

                Shadow = new EffectSettingsShadow
                {
                    Size = 0
                };

                // Listening to its own change events is how a later KeepControlOpenCommand
                // assignment reaches the nested settings.
                PropertyChanged += OnPropertyChanged;
            }

            private void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
            {
                if (args.PropertyName == nameof(KeepControlOpenCommand))
                {
                    Border.KeepControlOpenCommand = KeepControlOpenCommand;
                    Shadow.KeepControlOpenCommand = KeepControlOpenCommand;
                }
            }

            /// <summary>
            /// Clones this instance.
            /// </summary>
            /// <returns>EffectSettings.</returns>
            public override EffectSettings Clone()
            {
                // Removing the original's handler and adding the clone's own makes later command
                // changes on the clone update the clone's nested settings, not the original's.
                var clone = (EffectSettingsPerspectiveShear)MemberwiseClone();
                clone.PropertyChanged -= OnPropertyChanged;
                clone.PropertyChanged += clone.OnPropertyChanged;
                // Nested settings are copied through their own Clone so edits to the copy's border
                // or shadow do not reach the original; the setters also hand the command to the
                // copies.
                clone.Border = (EffectSettingsBorder)Border.Clone();
                clone.Shadow = (EffectSettingsShadow)Shadow.Clone();
                return clone;
            }

            public PerspectiveType Type
            {
                get { return _type; }
                set
                {
                    // Setting the same type does nothing, so the offsets survive a redundant
                    // assignment.
                    if (value == _type)
                    {
                        return;
                    }

                    _type = value;
                    // Offsets are reset because the ranges differ: with Horizontal at 80,
                    // switching from Perspective to Shear would leave it outside -45 to 45. The
                    // fields are written directly, so every dependent property is announced by
                    // hand below.
                    _horizontal = 0.0;
                    _vertical = 0.0;
                    OnPropertyChanged(nameof(Type));
                    OnPropertyChanged(nameof(Horizontal));
                    OnPropertyChanged(nameof(Vertical));
                    OnPropertyChanged(nameof(PerspectiveMinimum));
                    OnPropertyChanged(nameof(PerspectiveMaximum));
                }
            }

            public double Horizontal
            {
                get { return _horizontal; }
                // No clamping happens here; the range is given only by PerspectiveMinimum and
                // PerspectiveMaximum.
                set { SetProperty(ref _horizontal, value); }
            }

            public double Vertical
            {
                get { return _vertical; }
                set { SetProperty(ref _vertical, value); }
            }

            /// <summary>
            /// Perspective allows -100 to 100 and Shear allows -45 to 45.
            /// </summary>
            public double PerspectiveMinimum
            {
                get
                {
                    switch (Type)
                    {
                        case PerspectiveType.Perspective:
                            return -100;
                        case PerspectiveType.Shear:
                            return -45.0;
                        default:
                            return 100;
                    }
                }
            }

            public double PerspectiveMaximum
            {
                get
                {
                    switch (Type)
                    {
                        case PerspectiveType.Perspective:
                            return 100;
                        case PerspectiveType.Shear:
                            return 45;
                        default:
                            return 100;
                    }
                }
            }

            public EffectSettingsBorder Border
            {
                get { return _border; }
                set
                {
                    // The command is handed down only when the border actually changes and is not
                    // null.
                    if (SetProperty(ref _border, value) && value != null)
                    {
                        _border.KeepControlOpenCommand = KeepControlOpenCommand;
                    }
                }
            }

            public EffectSettingsShadow Shadow
            {
                get { return _shadow; }
                set
                {
                    // The command is handed down only when the shadow actually changes and is not
                    // null.
                    if (SetProperty(ref _shadow, value) && value != null)
                    {
                        _shadow.KeepControlOpenCommand = KeepControlOpenCommand;
                    }
                }
            }
        }
    }
}
