// Stand-in for Windows.Foundation (WinRT; not served): Size, PropertyValue and an awaitable operation with progress.
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Windows.Foundation
{
    public struct Size
    {
        public Size(double width, double height)
        {
            Width = (float)width;
            Height = (float)height;
        }

        public float Width { get; set; }

        public float Height { get; set; }
    }

    public static class PropertyValue
    {
        public static object CreateUInt32(uint value) => value;

        public static object CreateUInt64(ulong value) => value;
    }

    public delegate void AsyncOperationProgressHandler<TResult, TProgress>(AsyncOperationWithProgress<TResult, TProgress> asyncInfo, TProgress progressInfo);

    /// <summary>
    /// A started operation that reports progress and can be cancelled; awaiting it gives its result, or throws
    /// <see cref="OperationCanceledException"/> once cancelled. The work runs when it is first awaited.
    /// </summary>
    public sealed class AsyncOperationWithProgress<TResult, TProgress>
    {
        private readonly Func<Action<TProgress>, CancellationToken, TResult> _work;
        private readonly CancellationTokenSource _cancel = new CancellationTokenSource();
        private Task<TResult> _task;

        public AsyncOperationWithProgress(Func<Action<TProgress>, CancellationToken, TResult> work)
        {
            _work = work;
        }

        public AsyncOperationProgressHandler<TResult, TProgress> Progress { get; set; }

        public void Cancel() => _cancel.Cancel();

        public TaskAwaiter<TResult> GetAwaiter()
        {
            if (_task == null)
            {
                _task = Task.Run(() => _work(p => Progress?.Invoke(this, p), _cancel.Token));
            }

            return _task.GetAwaiter();
        }
    }
}
