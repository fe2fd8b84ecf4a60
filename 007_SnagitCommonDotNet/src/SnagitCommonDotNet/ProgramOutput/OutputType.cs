/*
 * Kinds of output media: image, animated GIF, video, or image and video.
 */
namespace SnagitCommonDotNet.ProgramOutput
{
    public enum OutputType
    {
        Image,
        AnimatedGIF,
        Video,
        ImageAndVideo
    }
}
