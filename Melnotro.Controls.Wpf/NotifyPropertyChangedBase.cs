using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Melnotro.Controls.Wpf
{
    /// <summary>
    /// Base of view models: raises PropertyChanged for the properties it is told about.
    /// </summary>
    public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            OnPropertyChanged(propertyName);
        }

        public void RaisePropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(GetPropertyName(property));
        }

        public void RaisePropertiesChanged(params string[] propertyNames)
        {
            foreach (var name in propertyNames)
                OnPropertyChanged(name);
        }

        protected void NotifyPropertyChanged<T>(Expression<Func<T>> property)
        {
            OnPropertyChanged(GetPropertyName(property));
        }

        /// <summary>Stores the value and raises PropertyChanged when it differs from the old one.</summary>
        protected virtual bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        /// <summary>Stores the value and raises PropertyChanged for the property named by the expression when it differs.</summary>
        protected bool Set<T>(ref T field, T value, Expression<Func<T>> property)
        {
            return Set(ref field, value, GetPropertyName(property));
        }

        /// <summary>Stores a changed value and raises PropertyChanged for each of the given properties.</summary>
        protected bool SetAndNotifyChangedProperties<T>(ref T field, T value, params string[] propertyNames)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            RaisePropertiesChanged(propertyNames);
            return true;
        }

        /// <summary>Stores a changed value, raises PropertyChanged and then runs the action.</summary>
        protected bool SetAndRun<T>(ref T field, T value, Action action, [CallerMemberName] string propertyName = null)
        {
            if (!Set(ref field, value, propertyName))
                return false;
            action?.Invoke();
            return true;
        }

        /// <summary>Stores a changed value, raises PropertyChanged and then passes the new value to the action.</summary>
        protected bool SetAndRun<T>(ref T field, T value, Action<T> action, [CallerMemberName] string propertyName = null)
        {
            if (!Set(ref field, value, propertyName))
                return false;
            action?.Invoke(value);
            return true;
        }

        /// <summary>Stores a changed value, raises PropertyChanged and starts the asynchronous action.</summary>
        protected bool SetAndRunTask<T>(ref T field, T value, Func<Task> action, [CallerMemberName] string propertyName = null)
        {
            if (!Set(ref field, value, propertyName))
                return false;
            if (action != null)
                AsyncTaskRunner.RunAsync(action);
            return true;
        }

        /// <summary>Like SetAndRun, but raises PropertyChanged and runs the action with the value even when it is the same.</summary>
        protected void UnconditionalSetAndRun<T>(ref T field, T value, Action<T> action, [CallerMemberName] string propertyName = null)
        {
            field = value;
            OnPropertyChanged(propertyName);
            action?.Invoke(value);
        }

        /// <summary>Like SetAndRun, but raises PropertyChanged and runs the action even when the value is the same.</summary>
        protected void UnconditionalSetAndRun<T>(ref T field, T value, Action action, [CallerMemberName] string propertyName = null)
        {
            field = value;
            OnPropertyChanged(propertyName);
            action?.Invoke();
        }

        /// <summary>
        /// Runs a task of the view model, tracing a failure under the task's name instead of
        /// passing it on, unless rethrow is set.
        /// </summary>
        protected async Task ExecuteTaskAsync(Func<Task> task, [CallerMemberName] string taskName = null, bool rethrow = false)
        {
            try
            {
                await task().ConfigureAwait(true);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.TraceError(taskName + ": " + e);
                if (rethrow)
                {
                    throw;
                }
            }
        }

        protected static string GetPropertyName<T>(Expression<Func<T>> property)
        {
            var body = property.Body as MemberExpression ?? (property.Body as UnaryExpression)?.Operand as MemberExpression;
            if (body == null)
                throw new ArgumentException("The expression must name a property.", nameof(property));
            return body.Member.Name;
        }
    }
}
