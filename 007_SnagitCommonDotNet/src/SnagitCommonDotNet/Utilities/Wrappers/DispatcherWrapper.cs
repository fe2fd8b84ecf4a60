/*
 * Adapts a WPF Dispatcher to the IDispatcher interface by forwarding each BeginInvoke overload
 * unchanged to the wrapped instance, so code can depend on the interface instead of the concrete
 * dispatcher.
 */
using System;
using System.Windows.Threading;

namespace SnagitCommonDotNet.Utilities.Wrappers
{
    public sealed class DispatcherWrapper : IDispatcher
    {
        private readonly Dispatcher _dispatcher;

        public DispatcherWrapper(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public DispatcherOperation BeginInvoke(Delegate method)
        {
            // Queues at Normal priority with an empty argument array.
            return BeginInvoke(method, DispatcherPriority.Normal, new object[] { });
        }

        public DispatcherOperation BeginInvoke(Delegate method, DispatcherPriority priority, params object[] args)
        {
            return _dispatcher.BeginInvoke(method, priority, args);
        }

        public DispatcherOperation BeginInvoke(DispatcherPriority priority, Delegate method, object arg,
            params object[] args)
        {
            return _dispatcher.BeginInvoke(priority, method, arg, args);
        }
    }
}
