/*
 * A real DispatcherTimer that also satisfies IDispatcherTimer; each interface member is
 * implemented explicitly and forwards to the inherited member, so interface callers and class
 * callers drive the same timer.
 */
using System;
using System.Windows.Threading;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public class MockableDispatcherTimer : DispatcherTimer, IDispatcherTimer
    {
        bool IDispatcherTimer.IsEnabled
        {
            get { return IsEnabled; }
            set { IsEnabled = value; }
        }

        TimeSpan IDispatcherTimer.Interval
        {
            get { return Interval; }
            set { Interval = value; }
        }

        event EventHandler IDispatcherTimer.Tick
        {
            add { this.Tick += value; }
            remove { this.Tick -= value; }
        }
        void IDispatcherTimer.Start() { Start(); }
        void IDispatcherTimer.Stop() { Stop(); }
    }
}
