/*
 * Typed front end for DependencyProperty.Register. The owner is T and the value type is TProperty.
 * The property name comes from a member expression through RetrieveMemberName. Change callbacks
 * receive the owning instance and typed old and new values. The shorter overloads fill in
 * default(TProperty), no callback and no metadata options before calling the full version.
 */
using System;
using System.Linq.Expressions;
using System.Windows;

namespace Melnotro.Edp.PartSearch.Views.Common.Infrastructure
{
    public static class DependencyProperty<T> where T : DependencyObject
    {
        public static System.Windows.DependencyProperty Register<TProperty>(
            Expression<Func<T, TProperty>> propertyExpression)
        {
            return Register(propertyExpression, default(TProperty), null, FrameworkPropertyMetadataOptions.None);
        }

        public static System.Windows.DependencyProperty Register<TProperty>(
            Expression<Func<T, TProperty>> propertyExpression,
            TProperty defaultValue)
        {
            return Register(propertyExpression, defaultValue, null, FrameworkPropertyMetadataOptions.None);
        }

        public static System.Windows.DependencyProperty Register<TProperty>(
            Expression<Func<T, TProperty>> propertyExpression,
            Func<T, PropertyChangedCallback<TProperty>> propertyChangedCallbackFunc)
        {
            return Register(propertyExpression, default(TProperty), propertyChangedCallbackFunc,
                FrameworkPropertyMetadataOptions.None);
        }

        public static System.Windows.DependencyProperty Register<TProperty>(
            Expression<Func<T, TProperty>> propertyExpression,
            TProperty defaultValue,
            Func<T, PropertyChangedCallback<TProperty>> propertyChangedCallbackFunc,
            FrameworkPropertyMetadataOptions options = FrameworkPropertyMetadataOptions.None)
        {
            var propertyName = propertyExpression.RetrieveMemberName();
            // A null callback factory produces no change callback at all.
            var propertyChangedCallback = ConvertCallback(propertyChangedCallbackFunc);
            // Uses FrameworkPropertyMetadata so options such as binding or layout flags can be
            // passed.
            return System.Windows.DependencyProperty.Register(propertyName, typeof(TProperty), typeof(T),
                new FrameworkPropertyMetadata(defaultValue, options, propertyChangedCallback));
        }

        private static PropertyChangedCallback ConvertCallback<TProperty>(
            Func<T, PropertyChangedCallback<TProperty>> propertyChangedCallbackFunc)
        {
            if (propertyChangedCallbackFunc == null)
            {
                return null;
            }
            // The factory runs on every change with the changed object cast to T, so a factory
            // like o => o.Handler binds the callback to that instance. A null callback returned
            // from it is skipped.
            return (d, e) =>
            {
                var callback = propertyChangedCallbackFunc((T) d);
                callback?.Invoke(new DependencyPropertyChangedEventArgs<TProperty>(e));
            };
        }
    }
}
