// Stand-in for System.Windows.Interactivity (Blend SDK): behaviors, event triggers and the Interaction attached collections.
using System;
using System.Collections.ObjectModel;
using System.Reflection;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactivity", "System.Windows.Interactivity")]

namespace System.Windows.Interactivity
{
    /// <summary>Something attached to one dependency object at a time.</summary>
    public abstract class AttachableBase : Freezable
    {
        private readonly Type associatedType;

        protected AttachableBase(Type associatedType) { this.associatedType = associatedType; }

        protected DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == AssociatedObject) return;
            if (AssociatedObject != null) throw new InvalidOperationException("Already attached.");
            if (dependencyObject != null && !associatedType.IsInstanceOfType(dependencyObject))
                throw new InvalidOperationException("Cannot attach to " + dependencyObject.GetType().Name + ".");
            AssociatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            if (AssociatedObject == null) return;
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached() { }
        protected virtual void OnDetaching() { }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class Behavior : AttachableBase
    {
        protected Behavior(Type associatedType) : base(associatedType) { }
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T)) { }

        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    public abstract class TriggerAction : AttachableBase
    {
        protected TriggerAction() : base(typeof(DependencyObject)) { }

        internal void CallInvoke(object parameter) => Invoke(parameter);

        protected abstract void Invoke(object parameter);
    }

    public abstract class TriggerBase : AttachableBase
    {
        protected TriggerBase() : base(typeof(DependencyObject)) { }

        public AttachedCollection<TriggerAction> Actions { get; } = new AttachedCollection<TriggerAction>();

        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions) action.CallInvoke(parameter);
        }

        protected override void OnAttached() => Actions.SetOwner(AssociatedObject);

        protected override void OnDetaching() => Actions.SetOwner(null);
    }

    /// <summary>Runs its actions when the associated object raises the event named <see cref="EventName"/>.</summary>
    public class EventTrigger : TriggerBase
    {
        private Delegate handler;
        private EventInfo eventInfo;

        public string EventName { get; set; } = "Loaded";

        protected virtual void OnEvent(EventArgs eventArgs) => InvokeActions(eventArgs);

        protected override void OnAttached()
        {
            base.OnAttached();
            eventInfo = AssociatedObject.GetType().GetEvent(EventName);
            if (eventInfo == null) throw new ArgumentException("Event '" + EventName + "' not found.");
            var invoke = typeof(EventTrigger).GetMethod(nameof(OnEventRaised), BindingFlags.Instance | BindingFlags.NonPublic);
            handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, invoke);
            eventInfo.AddEventHandler(AssociatedObject, handler);
        }

        protected override void OnDetaching()
        {
            eventInfo?.RemoveEventHandler(AssociatedObject, handler);
            base.OnDetaching();
        }

        private void OnEventRaised(object sender, EventArgs e) => OnEvent(e);
    }

    public class AttachedCollection<T> : ObservableCollection<T> where T : AttachableBase
    {
        private DependencyObject owner;

        internal void SetOwner(DependencyObject newOwner)
        {
            foreach (var item in this) item.Detach();
            owner = newOwner;
            if (owner != null) foreach (var item in this) item.Attach(owner);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            if (owner != null) item.Attach(owner);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Detach();
            base.RemoveItem(index);
        }

        protected override void ClearItems()
        {
            foreach (var item in this) item.Detach();
            base.ClearItems();
        }
    }

    public static class Interaction
    {
        private static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("ShadowBehaviors", typeof(AttachedCollection<Behavior>), typeof(Interaction));
        private static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(AttachedCollection<TriggerBase>), typeof(Interaction));

        public static AttachedCollection<Behavior> GetBehaviors(DependencyObject obj) => GetCollection<Behavior>(obj, BehaviorsProperty);

        public static AttachedCollection<TriggerBase> GetTriggers(DependencyObject obj) => GetCollection<TriggerBase>(obj, TriggersProperty);

        private static AttachedCollection<T> GetCollection<T>(DependencyObject obj, DependencyProperty property) where T : AttachableBase
        {
            var collection = (AttachedCollection<T>)obj.GetValue(property);
            if (collection == null)
            {
                collection = new AttachedCollection<T>();
                collection.SetOwner(obj);
                obj.SetValue(property, collection);
            }
            return collection;
        }
    }
}
