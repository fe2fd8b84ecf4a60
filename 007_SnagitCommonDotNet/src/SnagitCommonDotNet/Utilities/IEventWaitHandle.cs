/*
 * Set, reset and wait operations of an event wait handle, each returning bool.
 */
namespace SnagitCommonDotNet.Utilities
{
    public interface IEventWaitHandle
    {
        bool Set();
        bool Reset();

        bool WaitOne();
    }
}
