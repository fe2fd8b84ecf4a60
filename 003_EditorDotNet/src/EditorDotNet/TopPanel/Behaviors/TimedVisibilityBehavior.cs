/*
 * Shows an element and its visual descendants for a limited time. Turning IsStarted on makes them
 * visible and starts a timer for Duration, two seconds by default. When the timer elapses,
 * IsStarted is set back to false on the UI thread, which hides them again. The _timer field holds
 * the live timer and is swapped atomically, so a stopped or replaced timer cannot end a later run.
 */
using System;
using System.Timers;
using System.Windows;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls;

namespace EditorDotNet.TopPanel.Behaviors
{
    public class TimedVisibilityBehavior : Behavior<FrameworkElement>, IDisposable
    {
        public static readonly DependencyProperty DurationProperty =
            DependencyProperty.Register(nameof(Duration), typeof(TimeSpan), typeof(TimedVisibilityBehavior),
                                        new PropertyMetadata(TimeSpan.FromSeconds(2)));

        public static readonly DependencyProperty IsStartedProperty =
            DependencyProperty.Register(nameof(IsStarted), typeof(bool), typeof(TimedVisibilityBehavior),
                                        new PropertyMetadata(false, OnIsStartedChanged));

        private bool   _disposed;
        private Timer? _timer;

        protected override void OnAttached()
        {
        }

        protected override void OnDetaching()
        {
        }

        public TimeSpan Duration
        {
            get => (TimeSpan)GetValue(DurationProperty);
            set => SetValue(DurationProperty, value);
        }

        public bool IsStarted
        {
            get => (bool)GetValue(IsStartedProperty);
            set => SetValue(IsStartedProperty, value);
        }

        private static void OnIsStartedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as TimedVisibilityBehavior)?.OnIsStartedChanged((bool)e.NewValue);
        }

        /// <summary>
        /// The property callback fires only on an actual value change, so setting true while
        /// already true does not restart the countdown.
        /// </summary>
        private void OnIsStartedChanged(bool started)
        {
            // Takes and clears the current timer in one step, so a pending Elapsed handler for it
            // fails its CompareExchange and does nothing.
            var previousTimer = System.Threading.Interlocked.Exchange(ref _timer, null);
            previousTimer?.Stop();
            previousTimer?.Close();

            if (!started)
            {
                // Hidden rather than Collapsed, so the elements keep their layout space.
                SetVisibility(AssociatedObject, Visibility.Hidden);
                return;
            }

            SetVisibility(AssociatedObject, Visibility.Visible);

            // restart timer...
            var timer = new Timer(Duration.TotalMilliseconds);
            // Publishing the timer before Start lets its handler's CompareExchange recognise it as
            // current; Duration must be positive, because the Timer constructor rejects zero or
            // negative intervals.
            _timer = timer;
            timer.Elapsed += (sender, args) =>
            {
                // Elapsed runs on a thread-pool thread and AutoReset defaults to true, so the
                // timer stops itself in order to fire only once.
                timer.Stop();
                timer.Close();
                if (System.Threading.Interlocked.CompareExchange(ref _timer, null, timer) == timer)
                {
                    // IsStarted is a dependency property and is set on the UI thread; with no
                    // current Application nothing is queued and IsStarted stays true.
                    Application.Current?.Dispatcher?.InvokeAsync(OnTimerElapsed);
                }
            };

            timer.Start();
        }

        private void OnTimerElapsed() => IsStarted = false;

        private static void SetVisibility(UIElement? element,
                                          Visibility visibility)
        {
            if (element == null)
            {
                return;
            }

            // Elements marked droppable by ResponsiveContentControl keep their own visibility, but
            // their children are still updated.
            var isDroppable = ResponsiveContentControl.GetIsDroppable(element);

            if (!isDroppable)
            {
                element.Visibility = visibility;
            }

            int NumberOfChildren = VisualTreeHelper.GetChildrenCount(element);
            for (int i = 0; i < NumberOfChildren; i++)
            {
                if (VisualTreeHelper.GetChild(element,
                                              i)
                        is UIElement childElement)
                {
                    SetVisibility(childElement,
                                  visibility);
                }
            }
        }

        #region -- Dispose & Finalize --

        /// <summary>
        /// After the first call has stopped and released the timer, repeated calls return at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (_timer != null)
            {
                _timer.Stop();
                _timer.Close();
                _timer.Dispose();
                _timer = null;
            }

            _disposed = true;
        }

        /// <summary>
        /// Implements the <see cref="IDisposable"/> pattern.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~TimedVisibilityBehavior()
        {
            Dispose(false);
        }

        #endregion
    }
}
