using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace Melnotro.Infrastructure.Data
{
    /// <summary>
    /// Property change arguments that also carry the old and new values, so change trackers can
    /// record and undo changes.
    /// </summary>
    public class PropertyChangedExtendedEventArgs : PropertyChangedEventArgs
    {
        public PropertyChangedExtendedEventArgs(string propertyName, object oldValue, object newValue)
            : base(propertyName)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public object OldValue { get; }
        public object NewValue { get; }
    }

    /// <summary>
    /// Base of objects that notify property changes.
    /// </summary>
    public abstract class ObservableObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Sets the field and notifies when the value differs; tells whether it did.</summary>
        protected bool SetAndNotify<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            var old = field;
            field = value;
            OnPropertyChanged(new PropertyChangedExtendedEventArgs(propertyName, old, value));
            return true;
        }

        protected bool SetAndNotify<T>(ref T field, T value, Expression<Func<T>> property) =>
            SetAndNotify(ref field, value, GetPropertyName(property));

        /// <summary>Sets and notifies, then runs <paramref name="postSetAction"/> when the value changed.</summary>
        protected bool SetAndNotify<T>(ref T field, T value, string propertyName, Action postSetAction)
        {
            if (!SetAndNotify(ref field, value, propertyName))
                return false;
            postSetAction?.Invoke();
            return true;
        }

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null) =>
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));

        protected void NotifyPropertyChanged([CallerMemberName] string propertyName = null) =>
            OnPropertyChanged(new PropertyChangedEventArgs(propertyName));

        protected void NotifyPropertyChanged<T>(Expression<Func<T>> property) =>
            OnPropertyChanged(new PropertyChangedEventArgs(GetPropertyName(property)));

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e) => PropertyChanged?.Invoke(this, e);

        private static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            var body = property.Body is UnaryExpression unary ? unary.Operand : property.Body;
            return (body as MemberExpression)?.Member.Name ?? throw new ArgumentException("The expression is not a property.", nameof(property));
        }
    }
}
