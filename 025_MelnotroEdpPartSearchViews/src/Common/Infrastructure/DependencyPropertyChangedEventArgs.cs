/*
 * Typed copy of WPF's property-change arguments. It casts the old and new values to T, so a value
 * of another type throws on construction.
 */
using System;
using System.Windows;

namespace Melnotro.Edp.PartSearch.Views.Common.Infrastructure
{
    public class DependencyPropertyChangedEventArgs<T> : EventArgs
    {
        public DependencyPropertyChangedEventArgs(DependencyPropertyChangedEventArgs e)
        {
            NewValue = (T)e.NewValue;
            OldValue = (T)e.OldValue;
            Property = e.Property;
        }

        public T NewValue { get; }

        public T OldValue { get; }

        public DependencyProperty Property { get; }
    }
}
