/*
 * Page curl settings holding a size, 35 by default, and a direction, each change raising
 * notification.
 */
using System;

namespace SnagitCommonDotNet
{
    namespace EffectVms
    {
        [Serializable]
        public class EffectSettingsPageCurl : EffectSettings
        {
            private int _size = 35;
            /// <summary>
            /// The Direction values are combined with a bitwise OR, so the default names two sides
            /// at once, Right and Bottom.
            /// </summary>
            private WPFCommonControls.Direction _direction = WPFCommonControls.Direction.Right | WPFCommonControls.Direction.Bottom;

            public int Size
            {
                get { return _size; }
                set { SetProperty(ref _size, value); }
            }

            public WPFCommonControls.Direction Direction
            {
                get { return _direction; }
                set { SetProperty(ref _direction, value); }
            }
        }
    }
}
