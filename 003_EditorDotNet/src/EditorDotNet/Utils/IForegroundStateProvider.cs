/*
 * Reports whether a window is at once foregrounded and visible.
 */
namespace EditorDotNet.Utils
{
    public interface IForegroundStateProvider
    {
        bool IsWindowForegroundedAndVisible();
    }
}
