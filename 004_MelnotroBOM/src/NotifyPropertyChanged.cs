using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using Melnotro.BOM.Annotations;

namespace Melnotro.BOM
{
    /// <summary>
    /// Base class of option objects: raises <see cref="PropertyChanged"/> when a property really changes.
    /// </summary>
    public abstract class NotifyPropertyChanged : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        protected void OnPropertyChangedCallerMember([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// Tells listeners the whole object changed (empty property name).
        /// </summary>
        protected void OnObjectChanged()
        {
            OnPropertyChanged(string.Empty);
        }

        /// <summary>
        /// Stores <paramref name="value"/> and raises the change notification, unless the field already holds an equal value.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>
        /// True when the two sequences differ in length or in any item (in order); a null sequence counts as empty.
        /// </summary>
        protected bool IsCollectionChanged<T>(IEnumerable<T> oldItems, IEnumerable<T> newItems)
        {
            return !(oldItems ?? Enumerable.Empty<T>()).SequenceEqual(newItems ?? Enumerable.Empty<T>());
        }
    }
}

namespace Melnotro.BOM.Annotations
{
    using System;

    /// <summary>
    /// Marks a method that raises property change notifications for the property named by its argument.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
