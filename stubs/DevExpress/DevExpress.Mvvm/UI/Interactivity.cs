// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm.UI.Interactivity): behaviors attached to dependency objects.
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace DevExpress.Mvvm.UI.Interactivity
{
    public abstract class Behavior : Freezable, System.ComponentModel.INotifyPropertyChanged
    {
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) => PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

        private readonly Type associatedType;

        protected Behavior(Type type) { associatedType = type; }

        public DependencyObject AssociatedObject { get; private set; }

        public void Attach(DependencyObject obj)
        {
            if (obj == AssociatedObject) return;
            if (AssociatedObject != null) throw new InvalidOperationException("The behavior is already attached.");
            if (obj != null && !associatedType.IsInstanceOfType(obj)) throw new InvalidOperationException("Wrong associated object type.");
            AssociatedObject = obj;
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

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        protected Behavior() : base(typeof(T)) { }

        public new T AssociatedObject => (T)base.AssociatedObject;
    }

    public class BehaviorCollection : ObservableCollection<Behavior>
    {
        internal DependencyObject Owner { get; set; }

        protected override void InsertItem(int index, Behavior item)
        {
            base.InsertItem(index, item);
            if (Owner != null) item.Attach(Owner);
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
        public static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("BehaviorsInternal", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        public static BehaviorCollection GetBehaviors(DependencyObject d)
        {
            var behaviors = (BehaviorCollection)d.GetValue(BehaviorsProperty);
            if (behaviors == null)
            {
                behaviors = new BehaviorCollection { Owner = d };
                d.SetValue(BehaviorsProperty, behaviors);
            }
            return behaviors;
        }
    }
}
