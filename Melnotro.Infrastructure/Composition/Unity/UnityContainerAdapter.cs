using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melnotro.Infrastructure.Composition.Unity
{
    /// <summary>
    /// The container of the components: registrations by type and name with lifetimes and
    /// constructor parameter values, child containers that see the registrations of their
    /// parents, and constructor injection (the longest constructor whose parameters can all be
    /// given). Concrete classes resolve without registration.
    /// </summary>
    public class UnityContainerAdapter : IDIContainer
    {
        private readonly UnityContainerAdapter parent;
        private readonly Dictionary<(Type, string), Registration> registrations = new Dictionary<(Type, string), Registration>();
        private readonly Dictionary<Registration, object> perContainerInstances = new Dictionary<Registration, object>();
        private readonly List<IDisposable> owned = new List<IDisposable>();
        private readonly object sync = new object();
        private bool disposed;

        public UnityContainerAdapter()
        {
        }

        private UnityContainerAdapter(UnityContainerAdapter parent)
        {
            this.parent = parent;
        }

        public object Engine => this;

        private sealed class Registration
        {
            public Type From;
            public Type To;
            public object Instance;
            public bool HasInstance;
            public LifetimePolicy Lifetime;
            public CtorParameterOverride[] Overrides;
            public UnityContainerAdapter Owner;
        }

        private sealed class Configuration : IContainerConfiguration
        {
            private readonly UnityContainerAdapter container;

            public Configuration(UnityContainerAdapter container)
            {
                this.container = container;
            }

            public IContainerConfiguration RegisterInstance(Type type, string name, object instance, LifetimePolicy lifetime = LifetimePolicy.PerContainer)
            {
                container.Add(new Registration { From = type, Instance = instance, HasInstance = true, Lifetime = lifetime, Owner = container }, name);
                if (lifetime != LifetimePolicy.External && instance is IDisposable disposable && !ReferenceEquals(instance, container))
                    container.owned.Add(disposable);
                return this;
            }

            public IContainerConfiguration RegisterType(Type typeFrom, Type typeTo, string name, LifetimePolicy lifetime, params CtorParameterOverride[] ctorParams)
            {
                if (!typeFrom.IsAssignableFrom(typeTo) && !(typeFrom.IsGenericTypeDefinition && typeTo.IsGenericTypeDefinition))
                    throw new ArgumentException($"{typeTo} does not implement {typeFrom}.");
                container.Add(new Registration { From = typeFrom, To = typeTo, Lifetime = lifetime, Overrides = ctorParams ?? new CtorParameterOverride[0], Owner = container }, name);
                return this;
            }
        }

        private void Add(Registration registration, string name)
        {
            lock (sync)
                registrations[(registration.From, name)] = registration;
        }

        public void Configure(Action<IContainerConfiguration> configuration) => configuration(new Configuration(this));

        public IDIContainer CreateChildContainer()
        {
            var child = new UnityContainerAdapter(this);
            lock (sync)
                owned.Add(child);
            return child;
        }

        private Registration Find(Type type, string name)
        {
            for (var c = this; c != null; c = c.parent)
            {
                lock (c.sync)
                {
                    if (c.registrations.TryGetValue((type, name), out var registration))
                        return registration;
                }
            }
            if (type.IsGenericType && !type.IsGenericTypeDefinition)
            {
                var open = Find(type.GetGenericTypeDefinition(), name);
                if (open != null && open.To != null && open.To.IsGenericTypeDefinition)
                {
                    return new Registration { From = type, To = open.To.MakeGenericType(type.GetGenericArguments()), Lifetime = LifetimePolicy.Transient, Overrides = open.Overrides, Owner = open.Owner };
                }
            }
            return null;
        }

        public bool IsRegistered(Type type) => Find(type, null) != null;
        public bool IsRegistered(Type type, string name) => Find(type, name) != null;
        public bool IsRegistered<T>() => IsRegistered(typeof(T));
        public bool IsRegistered<T>(string name) => IsRegistered(typeof(T), name);

        public object Resolve(Type type, params CtorParameterOverride[] ctorParams) => Resolve(type, null, ctorParams);

        public object Resolve(Type type, string name, params CtorParameterOverride[] ctorParams)
        {
            if (!TryResolveCore(type, name, ctorParams, 0, out var result, out var error))
                throw new InvalidOperationException($"Cannot resolve {type}{(name == null ? "" : " named '" + name + "'")}: {error}");
            return result;
        }

        public object TryResolve(Type type, params CtorParameterOverride[] ctorParams) => TryResolve(type, null, ctorParams);

        public object TryResolve(Type type, string name, params CtorParameterOverride[] ctorParams) =>
            TryResolveCore(type, name, ctorParams, 0, out var result, out _) ? result : null;

        public T Resolve<T>(params CtorParameterOverride[] ctorParams) => (T)Resolve(typeof(T), null, ctorParams);
        public T TryResolve<T>(params CtorParameterOverride[] ctorParams) => (T)(TryResolve(typeof(T), null, ctorParams) ?? default(T));
        public T Resolve<T>(string name, params CtorParameterOverride[] ctorParams) => (T)Resolve(typeof(T), name, ctorParams);
        public T TryResolve<T>(string name, params CtorParameterOverride[] ctorParams) => (T)(TryResolve(typeof(T), name, ctorParams) ?? default(T));

        public IEnumerable ResolveAll(Type type, params CtorParameterOverride[] ctorParams) => ResolveAllCore(type, true, ctorParams);

        public IEnumerable<T> ResolveAll<T>(bool includeDefault = false, params CtorParameterOverride[] ctorParams) =>
            ResolveAllCore(typeof(T), includeDefault, ctorParams).Cast<T>().ToList();

        private List<object> ResolveAllCore(Type type, bool includeDefault, CtorParameterOverride[] ctorParams)
        {
            var names = new List<string>();
            for (var c = this; c != null; c = c.parent)
            {
                lock (c.sync)
                {
                    foreach (var key in c.registrations.Keys.Where(k => k.Item1 == type && (k.Item2 != null || includeDefault)))
                    {
                        if (!names.Contains(key.Item2))
                            names.Add(key.Item2);
                    }
                }
            }
            return names.Select(n => Resolve(type, n, ctorParams)).ToList();
        }

        private bool TryResolveCore(Type type, string name, CtorParameterOverride[] overrides, int depth, out object result, out string error)
        {
            result = null;
            error = null;
            if (disposed)
                throw new ObjectDisposedException(nameof(UnityContainerAdapter));
            if (depth > 64)
            {
                error = "the dependency chain is too deep (circular dependency?)";
                return false;
            }
            if (name == null && (type == typeof(IDIContainer) || type == typeof(UnityContainerAdapter)))
            {
                result = this;
                return true;
            }

            var registration = Find(type, name);
            if (registration == null)
            {
                if (name != null || type.IsInterface || type.IsAbstract || type.IsPrimitive || type == typeof(string) || type.IsValueType)
                {
                    error = "it is not registered";
                    return false;
                }
                return TryConstruct(type, overrides, null, depth, out result, out error);
            }

            if (registration.HasInstance)
            {
                result = registration.Instance;
                return true;
            }

            switch (registration.Lifetime)
            {
                case LifetimePolicy.Singleton:
                case LifetimePolicy.External:
                    lock (registration)
                    {
                        if (registration.HasInstance)
                        {
                            result = registration.Instance;
                            return true;
                        }
                        if (!TryConstruct(registration.To, overrides, registration.Overrides, depth, out result, out error))
                            return false;
                        registration.Instance = result;
                        registration.HasInstance = true;
                        if (registration.Lifetime == LifetimePolicy.Singleton && result is IDisposable disposable)
                            registration.Owner.owned.Add(disposable);
                        return true;
                    }
                case LifetimePolicy.PerContainer:
                    lock (sync)
                    {
                        if (perContainerInstances.TryGetValue(registration, out result))
                            return true;
                    }
                    if (!TryConstruct(registration.To, overrides, registration.Overrides, depth, out result, out error))
                        return false;
                    lock (sync)
                    {
                        perContainerInstances[registration] = result;
                        if (result is IDisposable disposable)
                            owned.Add(disposable);
                    }
                    return true;
                default:
                    return TryConstruct(registration.To, overrides, registration.Overrides, depth, out result, out error);
            }
        }

        private static CtorParameterOverride FindOverride(ParameterInfo parameter, CtorParameterOverride[] overrides) =>
            overrides?.LastOrDefault(o => o.ParameterName == parameter.Name && (o.ParameterType == null || parameter.ParameterType.IsAssignableFrom(o.ParameterType)));

        private bool TryConstruct(Type type, CtorParameterOverride[] resolveOverrides, CtorParameterOverride[] registrationOverrides, int depth, out object result, out string error)
        {
            result = null;
            error = $"{type} has no constructor whose parameters can be given";
            var constructors = type.GetConstructors(BindingFlags.Public | BindingFlags.Instance)
                .Concat(type.GetConstructors(BindingFlags.NonPublic | BindingFlags.Instance).Where(c => c.IsAssembly || c.IsFamilyOrAssembly))
                .OrderByDescending(c => c.GetParameters().Length);
            foreach (var constructor in constructors)
            {
                var parameters = constructor.GetParameters();
                var args = new object[parameters.Length];
                bool ok = true;
                for (int i = 0; i < parameters.Length && ok; i++)
                {
                    var parameter = parameters[i];
                    var ovr = FindOverride(parameter, resolveOverrides) ?? FindOverride(parameter, registrationOverrides);
                    if (ovr != null)
                    {
                        args[i] = ovr.Value;
                    }
                    else if (TryResolveCore(parameter.ParameterType, null, null, depth + 1, out var value, out var innerError))
                    {
                        args[i] = value;
                    }
                    else if (parameter.HasDefaultValue)
                    {
                        args[i] = parameter.DefaultValue;
                    }
                    else
                    {
                        ok = false;
                        error = $"parameter '{parameter.Name}' of {type}: {innerError}";
                    }
                }
                if (!ok)
                    continue;
                try
                {
                    result = constructor.Invoke(args);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                return true;
            }
            return false;
        }

        public void Dispose()
        {
            if (disposed)
                return;
            disposed = true;
            List<IDisposable> toDispose;
            lock (sync)
            {
                toDispose = owned.ToList();
                owned.Clear();
                registrations.Clear();
                perContainerInstances.Clear();
            }
            toDispose.Reverse();
            foreach (var disposable in toDispose)
                disposable.Dispose();
        }
    }
}
