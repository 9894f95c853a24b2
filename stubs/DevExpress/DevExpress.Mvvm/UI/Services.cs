// Stand-in for DevExpress.Mvvm (DevExpress.Mvvm.UI): view services and event-args converters.
using System;
using System.Windows;
using System.Windows.Media;
using DevExpress.Mvvm.UI.Interactivity;

namespace DevExpress.Mvvm.UI
{
    /// <summary>A behavior that registers itself as a service of its element's DataContext view model.</summary>
    public abstract class ServiceBase : Behavior<FrameworkElement>
    {
        private ISupportServices registeredIn;

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.DataContextChanged += OnDataContextChanged;
            Register(AssociatedObject.DataContext);
        }

        protected override void OnDetaching()
        {
            AssociatedObject.DataContextChanged -= OnDataContextChanged;
            Register(null);
            base.OnDetaching();
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e) => Register(e.NewValue);

        private void Register(object dataContext)
        {
            registeredIn?.ServiceContainer.UnregisterService(this);
            registeredIn = dataContext as ISupportServices;
            registeredIn?.ServiceContainer.RegisterService(this);
        }
    }

    public interface IEventArgsConverter
    {
        object Convert(object sender, object args);
    }

    public abstract class EventArgsConverterBase<TArgs> : IEventArgsConverter
    {
        object IEventArgsConverter.Convert(object sender, object args) => args is TArgs typed ? Convert(sender, typed) : null;

        protected abstract object Convert(object sender, TArgs args);
    }

    public static class EventArgsConverterHelper
    {
        /// <summary>Finds the nearest element, from the event's original source upwards, that is a <typeparamref name="T"/>.</summary>
        public static T GetSpecificConverter<T>(RoutedEventArgs e) where T : class
        {
            var current = e?.OriginalSource as DependencyObject;
            while (current != null)
            {
                if (current is T found) return found;
                current = current is Visual || current is System.Windows.Media.Media3D.Visual3D
                    ? VisualTreeHelper.GetParent(current)
                    : LogicalTreeHelper.GetParent(current);
            }
            return null;
        }
    }
}
