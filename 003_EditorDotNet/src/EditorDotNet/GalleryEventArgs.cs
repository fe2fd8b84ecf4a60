/*
 * Event data holding one set of paint properties, sent when the provider deletes a quickstyle.
 */
using System;

namespace EditorDotNet
{
    public class GalleryEventArgs : EventArgs
    {
        public GalleryEventArgs(PaintPropertiesVm props)
        {
            Properties = props;
        }
        
        public PaintPropertiesVm Properties { get;  }
    }
}
