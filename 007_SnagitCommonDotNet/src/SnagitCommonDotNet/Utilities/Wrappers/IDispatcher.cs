using System;
using System.Windows.Threading;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    /// <summary>The BeginInvoke calls of a Dispatcher (DispatcherWrapper), so tests can run them in place.</summary>
    public interface IDispatcher
    {
        DispatcherOperation BeginInvoke(Delegate method);
        DispatcherOperation BeginInvoke(Delegate method, DispatcherPriority priority, params object[] args);
        DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method, object arg, params object[] args);
    }

    /// <summary>A DispatcherTimer behind an interface (MockableDispatcherTimer).</summary>
    public interface IDispatcherTimer
    {
        bool IsEnabled { get; set; }
        TimeSpan Interval { get; set; }
        event EventHandler Tick;
        void Start();
        void Stop();
    }
}
