/*
 * Flags for what a document can be shared as. ImageAndVideoShareType is 3, the OR of Image (1) and
 * Video (2). The short aliases carry identical values.
 */
using System;

namespace SnagitCommonDotNet.Outputs
{
    [Flags]
    public enum DocumentShareType
    {
        NoShareType = 0x0000,
        ImageShareType = 0x0001,
        VideoShareType = 0x0002,
        ImageAndVideoShareType = 0x0003,
        AnimatedImageShareType = 0x0004,
        MultiFileShareType = 0x0008,
        // The shorter names the editor uses.
        None = NoShareType,
        Image = ImageShareType,
        Video = VideoShareType,
        AnimatedGif = AnimatedImageShareType,
        Multiple = MultiFileShareType
    }
}
