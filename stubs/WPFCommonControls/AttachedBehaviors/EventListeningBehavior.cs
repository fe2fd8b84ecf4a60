// Stand-in for the maker's WPFCommonControls.AttachedBehaviors.EventListeningBehavior (library not available):
// a behaviour that listens to an event (EventName) of an object (Source, by default the element it is attached to)
// and lets its subclass react in OnEvent.
using System;
using System.Reflection;
using System.Windows;
using Microsoft.Xaml.Behaviors;

namespace WPFCommonControls.AttachedBehaviors
{
    public abstract class EventListeningBehavior : Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register(nameof(Source), typeof(object), typeof(EventListeningBehavior), new PropertyMetadata(null, OnSourceChanged));

        public static readonly DependencyProperty EventNameProperty =
            DependencyProperty.Register(nameof(EventName), typeof(string), typeof(EventListeningBehavior), new PropertyMetadata(null, OnSourceChanged));

        private object _listenedSource;
        private EventInfo _listenedEvent;
        private Delegate _handler;

        public object Source
        {
            get => GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public string EventName
        {
            get => (string)GetValue(EventNameProperty);
            set => SetValue(EventNameProperty, value);
        }

        protected abstract void OnEvent(object sender, EventArgs args);

        protected override void OnAttached()
        {
            base.OnAttached();
            Listen();
        }

        protected override void OnDetaching()
        {
            StopListening();
            base.OnDetaching();
        }

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) => ((EventListeningBehavior)d).Listen();

        private void Listen()
        {
            StopListening();
            var source = Source ?? AssociatedObject;
            var eventInfo = source == null || string.IsNullOrEmpty(EventName) ? null : source.GetType().GetEvent(EventName);
            if (eventInfo == null)
            {
                return;
            }

            var invoke = GetType().GetMethod(nameof(Handle), BindingFlags.Instance | BindingFlags.NonPublic);
            _handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, invoke, false);
            if (_handler == null)
            {
                return;
            }

            eventInfo.AddEventHandler(source, _handler);
            _listenedSource = source;
            _listenedEvent = eventInfo;
        }

        private void StopListening()
        {
            if (_listenedEvent != null)
            {
                _listenedEvent.RemoveEventHandler(_listenedSource, _handler);
            }

            _listenedEvent = null;
            _listenedSource = null;
            _handler = null;
        }

        private void Handle(object sender, EventArgs args) => OnEvent(sender, args);
    }
}
