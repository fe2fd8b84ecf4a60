// Stand-in for Microsoft.WindowsAPICodePack.Taskbar (not served): the taskbar progress state and value of the
// main window. It keeps the state it is given; with no Windows shell here there is nothing to draw it on.
using System;

namespace Microsoft.WindowsAPICodePack.Taskbar
{
    public enum TaskbarProgressBarState
    {
        NoProgress = 0,
        Indeterminate = 0x1,
        Normal = 0x2,
        Error = 0x4,
        Paused = 0x8
    }

    public sealed class TaskbarManager
    {
        private static readonly Lazy<TaskbarManager> _instance = new Lazy<TaskbarManager>(() => new TaskbarManager());

        private TaskbarManager() { }

        public static TaskbarManager Instance => _instance.Value;

        /// <summary>Taskbar progress needs Windows 7 or later.</summary>
        public static bool IsPlatformSupported =>
            Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(6, 1);

        public TaskbarProgressBarState ProgressState { get; private set; }
        public int ProgressValue { get; private set; }
        public int ProgressMaximum { get; private set; } = 100;

        public void SetProgressState(TaskbarProgressBarState state)
        {
            ProgressState = state;
            if (state == TaskbarProgressBarState.NoProgress)
                ProgressValue = 0;
        }

        public void SetProgressValue(int currentValue, int maximumValue)
        {
            ProgressMaximum = Math.Max(1, maximumValue);
            ProgressValue = Math.Max(0, Math.Min(currentValue, ProgressMaximum));
        }
    }
}
