// Stand-in for Microsoft.Xaml.Behaviors.Wpf and System.Windows.Interactivity (one API, neither served):
// behaviors and trigger actions that attach to their element, the Interaction attached collections,
// EventTrigger and InvokeCommandAction. Written from the callers in this repository.
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/xaml/behaviors", "Microsoft.Xaml.Behaviors")]
[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactivity", "Microsoft.Xaml.Behaviors")]

namespace Microsoft.Xaml.Behaviors
{
    public interface IAttachedObject
    {
        DependencyObject AssociatedObject { get; }
        void Attach(DependencyObject dependencyObject);
        void Detach();
    }

    /// <summary>Base of behaviors, trigger actions and triggers: knows its element and its allowed type.</summary>
    public abstract class AttachedObject : Freezable, IAttachedObject
    {
        private readonly Type _associatedType;

        protected AttachedObject(Type associatedType) => _associatedType = associatedType;

        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            if (ReferenceEquals(dependencyObject, AssociatedObject))
                return;
            if (AssociatedObject != null)
                throw new InvalidOperationException("Already attached to another object.");
            if (dependencyObject != null && !_associatedType.IsInstanceOfType(dependencyObject))
                throw new InvalidOperationException($"{GetType().Name} can only be attached to {_associatedType.Name}.");
            AssociatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached() { }

        protected virtual void OnDetaching() { }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class Behavior : AttachedObject
    {
        protected Behavior(Type associatedType) : base(associatedType) { }
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T)) { }

        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    public abstract class TriggerAction : AttachedObject
    {
        protected TriggerAction(Type associatedType) : base(associatedType) { }

        /// <summary>
        /// Invokes unconditionally here; the library's TriggerAction has an IsEnabled property and
        /// skips Invoke when it is false.
        /// </summary>
        internal void CallInvoke(object parameter) => Invoke(parameter);

        protected abstract void Invoke(object parameter);
    }

    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        protected TriggerAction() : base(typeof(T)) { }

        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    /// <summary>A trigger action that acts on TargetObject, the element named TargetName, or else its own element.</summary>
    public abstract class TargetedTriggerAction<T> : TriggerAction<DependencyObject> where T : class
    {
        public static readonly DependencyProperty TargetObjectProperty =
            DependencyProperty.Register(nameof(TargetObject), typeof(object), typeof(TargetedTriggerAction<T>));

        public static readonly DependencyProperty TargetNameProperty =
            DependencyProperty.Register(nameof(TargetName), typeof(string), typeof(TargetedTriggerAction<T>));

        public object TargetObject
        {
            get => GetValue(TargetObjectProperty);
            set => SetValue(TargetObjectProperty, value);
        }

        public string TargetName
        {
            get => (string)GetValue(TargetNameProperty);
            set => SetValue(TargetNameProperty, value);
        }

        protected T Target
        {
            get
            {
                // A TargetObject or named element that is not a T comes back null here, where the
                // library throws InvalidOperationException.
                if (TargetObject != null)
                    return TargetObject as T;
                if (!string.IsNullOrEmpty(TargetName) && base.AssociatedObject is FrameworkElement element)
                    return element.FindName(TargetName) as T;
                return base.AssociatedObject as T;
            }
        }
    }

    /// <summary>A collection that attaches its items to the element that owns it.</summary>
    public class AttachableCollection<T> : FreezableCollection<T> where T : DependencyObject, IAttachedObject
    {
        internal AttachableCollection() => ((INotifyCollectionChanged)this).CollectionChanged += OnCollectionChanged;

        public DependencyObject AssociatedObject { get; private set; }

        internal void Attach(DependencyObject owner)
        {
            AssociatedObject = owner;
            foreach (var item in this)
                item.Attach(owner);
        }

        /// <summary>
        /// Adding the same item twice is not checked here; the library's collection throws
        /// InvalidOperationException on a duplicate.
        /// </summary>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
                foreach (T item in e.OldItems)
                    item.Detach();
            if (e.NewItems != null && AssociatedObject != null)
                foreach (T item in e.NewItems)
                    item.Attach(AssociatedObject);
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType(), true);
    }

    public sealed class BehaviorCollection : AttachableCollection<Behavior> { }

    public sealed class TriggerCollection : AttachableCollection<TriggerBase> { }

    public sealed class TriggerActionCollection : AttachableCollection<TriggerAction> { }

    public abstract class TriggerBase : AttachedObject
    {
        protected TriggerBase() : base(typeof(DependencyObject))
        {
            Actions = new TriggerActionCollection();
        }

        public TriggerActionCollection Actions { get; }

        /// <summary>
        /// Actions are attached here but never detached when the trigger detaches, unlike the
        /// library, whose TriggerBase detaches its Actions as well.
        /// </summary>
        protected override void OnAttached() => Actions.Attach(AssociatedObject);

        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions)
                action.CallInvoke(parameter);
        }
    }

    /// <summary>Runs its actions when the element raises the CLR event named EventName.</summary>
    [ContentProperty(nameof(Actions))]
    public class EventTrigger : TriggerBase
    {
        private EventInfo _event;
        private Delegate _handler;

        public EventTrigger() { }

        public EventTrigger(string eventName) => EventName = eventName;

        /// <summary>
        /// The event is looked up only on the attached element here; the library's EventTrigger
        /// also has SourceObject and SourceName for listening on another object.
        /// </summary>
        public string EventName { get; set; } = "Loaded";

        protected override void OnAttached()
        {
            base.OnAttached();
            _event = AssociatedObject.GetType().GetEvent(EventName)
                     ?? throw new ArgumentException($"{AssociatedObject.GetType().Name} has no event {EventName}.");
            var method = typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance);
            _handler = Delegate.CreateDelegate(_event.EventHandlerType, this, method);
            _event.AddEventHandler(AssociatedObject, _handler);
        }

        protected override void OnDetaching()
        {
            _event?.RemoveEventHandler(AssociatedObject, _handler);
            _event = null;
        }

        private void OnEvent(object sender, EventArgs e) => InvokeActions(e);
    }

    public sealed class InvokeCommandAction : TriggerAction<DependencyObject>
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(InvokeCommandAction));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(InvokeCommandAction));

        public static readonly DependencyProperty PassEventArgsToCommandProperty =
            DependencyProperty.Register(nameof(PassEventArgsToCommand), typeof(bool), typeof(InvokeCommandAction));

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        public bool PassEventArgsToCommand
        {
            get => (bool)GetValue(PassEventArgsToCommandProperty);
            set => SetValue(PassEventArgsToCommandProperty, value);
        }

        protected override void Invoke(object parameter)
        {
            var argument = CommandParameter ?? (PassEventArgsToCommand ? parameter : null);
            if (Command?.CanExecute(argument) == true)
                Command.Execute(argument);
        }
    }

    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(BehaviorCollection), typeof(Interaction));

        private static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(TriggerCollection), typeof(Interaction));

        public static BehaviorCollection GetBehaviors(DependencyObject obj) => GetCollection<BehaviorCollection, Behavior>(obj, BehaviorsProperty);

        public static TriggerCollection GetTriggers(DependencyObject obj) => GetCollection<TriggerCollection, TriggerBase>(obj, TriggersProperty);

        private static TCollection GetCollection<TCollection, TItem>(DependencyObject obj, DependencyProperty property)
            where TCollection : AttachableCollection<TItem>, new()
            where TItem : DependencyObject, IAttachedObject
        {
            if (obj.GetValue(property) is TCollection existing)
                return existing;
            var collection = new TCollection();
            obj.SetValue(property, collection);
            collection.Attach(obj);
            return collection;
        }
    }
}
