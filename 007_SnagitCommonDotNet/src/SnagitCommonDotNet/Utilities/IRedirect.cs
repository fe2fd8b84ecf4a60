/*
 * Launches a redirect, or a help redirect, and returns a bool result.
 */
namespace SnagitCommonDotNet.Utilities
{
    public interface IRedirect
    {
        bool LaunchRedirect(string redirect);
        bool LaunchHelpRedirect(string redirect);
    }
}
