/*
 * Holds spotlight and magnify settings: a magnification kept within fixed bounds, dim and blur
 * amounts, a drop-shadow flag, a resize-canvas flag that is on by default, and two offsets. Each
 * property raises change notification through SetProperty.
 */
using System;
using System.Linq;

namespace SnagitCommonDotNet
{
    namespace EffectVms
    {
        public class EffectSettingsSpotlightMagnify : EffectSettings
        {
            /// <summary>
            /// Public bounds for Magnification, so views can use the same limits; the value starts
            /// at the minimum.
            /// </summary>
            public const double MagnificationMin = 100.0;
            public const double MagnificationMax = 400.0;
            private double _magnification = MagnificationMin;

            private double _dim;
            private double _blur;
            private bool _hasDropShadow;
            private bool _resizeCanvas = true;
            private double _horizontalOffset;
            private double _verticalOffset;

            public double Magnification
            {
                get { return _magnification; }
                set
                {
                    // Clamping happens before the store. For example, 50 becomes 100, 500 becomes
                    // 400, and 250 stays as it is. An out-of-range value therefore notifies only
                    // if the clamped result differs.
                    value = Math.Min(Math.Max(MagnificationMin, value), MagnificationMax);
                    SetProperty(ref _magnification, value);
                }
            }

            public double Dim
            {
                get { return _dim; }
                // Dim, Blur and the offsets are stored as given, with no range check.
                set { SetProperty(ref _dim, value); }
            }

            public double Blur
            {
                get { return _blur; }
                set { SetProperty(ref _blur, value); }
            }

            public bool HasDropShadow
            {
                get { return _hasDropShadow; }
                set { SetProperty(ref _hasDropShadow, value); }
            }

            public bool ResizeCanvas
            {
                get { return _resizeCanvas; }
                set { SetProperty(ref _resizeCanvas, value); }
            }

            public double HorizontalOffset
            {
                get { return _horizontalOffset; }
                set { SetProperty(ref _horizontalOffset, value); }
            }

            public double VerticalOffset
            {
                get { return _verticalOffset; }
                set { SetProperty(ref _verticalOffset, value); }
            }
        }
    }
}
