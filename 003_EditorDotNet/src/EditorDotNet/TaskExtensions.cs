using System.Threading.Tasks;
using TechSmith.Logging;

namespace EditorDotNet
{
    internal static class TaskExtensions
    {
        /// <summary>Lets <paramref name="task"/> run on without waiting for it; a failure is logged, not lost.</summary>
        public static void FireAndForget(this Task task)
        {
            task?.ContinueWith(t => Log.Error($"Unobserved task failure: {t.Exception?.GetBaseException().Message}"),
                               TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>Runs the inner task of <paramref name="task"/> on without waiting for it.</summary>
        public static void FireAndForget(this Task<Task> task)
        {
            task?.Unwrap().FireAndForget();
        }
    }
}
