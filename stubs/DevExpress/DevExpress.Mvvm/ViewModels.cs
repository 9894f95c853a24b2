// Stand-in for DevExpress.Mvvm: bindable base, view-model base and service container.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;

namespace DevExpress.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));

        protected void RaisePropertyChanged<T>(Expression<Func<T>> expression) => RaisePropertyChanged(GetPropertyName(expression));

        protected void RaisePropertiesChanged(params string[] propertyNames)
        {
            foreach (var name in propertyNames)
                RaisePropertyChanged(name);
        }

        protected bool SetProperty<T>(ref T storage, T value, Expression<Func<T>> expression)
            => SetProperty(ref storage, value, GetPropertyName(expression));

        protected bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(storage, value)) return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        public static string GetPropertyName<T>(Expression<Func<T>> expression)
            => ((MemberExpression)expression.Body).Member.Name;
    }

    public enum ServiceSearchMode { PreferLocal, LocalOnly, PreferParents }

    public interface IServiceContainer
    {
        void RegisterService(object service, bool yieldToParent = false);
        void RegisterService(string key, object service, bool yieldToParent = false);
        void UnregisterService(object service);
        T GetService<T>(ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class;
        T GetService<T>(string key, ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class;
    }

    public interface ISupportServices
    {
        IServiceContainer ServiceContainer { get; }
    }

    public interface ISupportParentViewModel
    {
        object ParentViewModel { get; set; }
    }

    /// <summary>Services kept in a plain list; lookups fall back to the parent view model's container.</summary>
    public class ServiceContainer : IServiceContainer
    {
        private static IServiceContainer defaultContainer;
        private readonly object owner;
        private readonly List<KeyValuePair<string, object>> services = new List<KeyValuePair<string, object>>();

        public ServiceContainer(object owner) { this.owner = owner; }

        public static IServiceContainer Default
        {
            get => defaultContainer ?? (defaultContainer = new ServiceContainer(null));
            set => defaultContainer = value;
        }

        public void RegisterService(object service, bool yieldToParent = false) => RegisterService(null, service, yieldToParent);

        public void RegisterService(string key, object service, bool yieldToParent = false)
        {
            services.RemoveAll(s => s.Key == key && (key != null || ReferenceEquals(s.Value, service)));
            services.Add(new KeyValuePair<string, object>(key, service));
        }

        public void UnregisterService(object service) => services.RemoveAll(s => ReferenceEquals(s.Value, service));

        public T GetService<T>(ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class => GetService<T>(null, searchMode);

        public T GetService<T>(string key, ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class
        {
            T Local() => services.Where(s => key == null || s.Key == key).Select(s => s.Value).OfType<T>().LastOrDefault();
            T Parent() => ((owner as ISupportParentViewModel)?.ParentViewModel as ISupportServices)?.ServiceContainer?.GetService<T>(key, searchMode)
                          ?? (this != Default ? Default.GetService<T>(key, ServiceSearchMode.LocalOnly) : null);
            switch (searchMode)
            {
                case ServiceSearchMode.LocalOnly: return Local();
                case ServiceSearchMode.PreferParents: return Parent() ?? Local();
                default: return Local() ?? Parent();
            }
        }
    }

    public abstract class ViewModelBase : BindableBase, ISupportServices, ISupportParentViewModel
    {
        private IServiceContainer serviceContainer;
        private object parentViewModel;

        public IServiceContainer ServiceContainer => serviceContainer ?? (serviceContainer = new ServiceContainer(this));

        public object ParentViewModel
        {
            get => parentViewModel;
            set
            {
                if (parentViewModel == value) return;
                parentViewModel = value;
                RaisePropertyChanged(nameof(ParentViewModel));
            }
        }

        protected T GetService<T>(ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class
            => ServiceContainer.GetService<T>(searchMode);

        protected T GetService<T>(string key, ServiceSearchMode searchMode = ServiceSearchMode.PreferLocal) where T : class
            => ServiceContainer.GetService<T>(key, searchMode);
    }
}
