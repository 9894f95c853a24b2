using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace LibraryMigrator.Infrastructure.InversionOfControl
{
    /// <summary>
    /// How long a resolved object lives: a new one for every resolve, or one per container.
    /// </summary>
    public enum Lifetime
    {
        Transient,
        Singleton
    }

    /// <summary>
    /// A constructor argument given by parameter name at resolve time.
    /// </summary>
    public class NameValueParameter
    {
        public NameValueParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }

    /// <summary>
    /// Maps services to implementations or instances and builds objects through their public
    /// constructor with the most parameters. A parameter is taken from the named arguments, else
    /// resolved: the container itself, Func&lt;T&gt; and Func&lt;TArg, T&gt; factories (the argument
    /// is handed to T's constructor by type), registered services, and unregistered concrete
    /// classes. Disposing the container disposes the singletons it created.
    /// </summary>
    public class DependencyContainer : IDisposable
    {
        private class Registration
        {
            public Type Implementation;
            public Lifetime Lifetime;
            public object Instance;
            public bool HasInstance;
        }

        private readonly Dictionary<Type, Registration> registrations = new Dictionary<Type, Registration>();
        private readonly List<IDisposable> ownedObjects = new List<IDisposable>();
        private readonly object sync = new object();
        private bool isDisposed;

        public DependencyContainer Register<TService, TImplementation>(Lifetime lifetime = Lifetime.Transient)
            where TImplementation : TService
        {
            return Register(typeof(TService), typeof(TImplementation), lifetime);
        }

        public DependencyContainer Register<TImplementation>(Lifetime lifetime = Lifetime.Transient)
        {
            return Register(typeof(TImplementation), typeof(TImplementation), lifetime);
        }

        /// <summary>
        /// Registers an object the caller has already made (e.g. one the host hands out).
        /// </summary>
        public DependencyContainer RegisterInstanceFactoryMethodFor<TService>(TService instance, Lifetime lifetime = Lifetime.Singleton)
        {
            lock (sync)
            {
                registrations[typeof(TService)] = new Registration { Instance = instance, HasInstance = true, Lifetime = lifetime };
            }
            return this;
        }

        public TService Resolve<TService>(params NameValueParameter[] parameters)
        {
            return (TService)Resolve(typeof(TService), parameters, new Stack<Type>());
        }

        public void Dispose()
        {
            List<IDisposable> disposables;
            lock (sync)
            {
                if (isDisposed)
                {
                    return;
                }
                isDisposed = true;
                disposables = ownedObjects.ToList();
                ownedObjects.Clear();
            }
            disposables.Reverse();
            disposables.ForEach(i => i.Dispose());
        }

        private DependencyContainer Register(Type service, Type implementation, Lifetime lifetime)
        {
            lock (sync)
            {
                registrations[service] = new Registration { Implementation = implementation, Lifetime = lifetime };
            }
            return this;
        }

        private object Resolve(Type service, NameValueParameter[] parameters, Stack<Type> resolving)
        {
            if (service == typeof(DependencyContainer))
            {
                return this;
            }
            if (service.IsGenericType && service.GetGenericTypeDefinition() == typeof(Func<>))
            {
                return CreateFactory(nameof(CreateFunc), service.GetGenericArguments());
            }
            if (service.IsGenericType && service.GetGenericTypeDefinition() == typeof(Func<,>))
            {
                return CreateFactory(nameof(CreateFuncWithArgument), service.GetGenericArguments());
            }

            Registration registration;
            lock (sync)
            {
                if (isDisposed)
                {
                    throw new ObjectDisposedException(nameof(DependencyContainer));
                }
                registrations.TryGetValue(service, out registration);
            }
            if (registration == null)
            {
                if (!service.IsClass || service.IsAbstract)
                {
                    throw new InvalidOperationException("No registration for " + service.FullName + ".");
                }
                registration = new Registration { Implementation = service, Lifetime = Lifetime.Transient };
            }
            if (registration.HasInstance)
            {
                return registration.Instance;
            }
            if (resolving.Contains(service))
            {
                throw new InvalidOperationException("Circular dependency while resolving " + service.FullName + ".");
            }

            resolving.Push(service);
            try
            {
                var instance = Create(registration.Implementation, parameters, resolving);
                if (registration.Lifetime == Lifetime.Singleton)
                {
                    lock (sync)
                    {
                        if (registration.HasInstance)
                        {
                            return registration.Instance;
                        }
                        registration.Instance = instance;
                        registration.HasInstance = true;
                        if (instance is IDisposable disposable)
                        {
                            ownedObjects.Add(disposable);
                        }
                    }
                }
                return instance;
            }
            finally
            {
                resolving.Pop();
            }
        }

        private object Create(Type implementation, NameValueParameter[] parameters, Stack<Type> resolving)
        {
            var constructor = implementation.GetConstructors().OrderByDescending(c => c.GetParameters().Length).FirstOrDefault();
            if (constructor == null)
            {
                throw new InvalidOperationException(implementation.FullName + " has no public constructor.");
            }
            var arguments = constructor.GetParameters().Select(p => Argument(p, parameters, resolving)).ToArray();
            return constructor.Invoke(arguments);
        }

        private object Argument(ParameterInfo parameter, NameValueParameter[] parameters, Stack<Type> resolving)
        {
            var named = parameters?.FirstOrDefault(i => i.Name == parameter.Name);
            if (named != null)
            {
                return named.Value;
            }
            var typed = parameters?.FirstOrDefault(i => i.Name == null && parameter.ParameterType.IsInstanceOfType(i.Value));
            if (typed != null)
            {
                return typed.Value;
            }
            return Resolve(parameter.ParameterType, null, resolving);
        }

        private object CreateFactory(string methodName, Type[] typeArguments)
        {
            return GetType().GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Instance).MakeGenericMethod(typeArguments).Invoke(this, null);
        }

        private Func<T> CreateFunc<T>()
        {
            return () => Resolve<T>();
        }

        private Func<TArgument, T> CreateFuncWithArgument<TArgument, T>()
        {
            return argument => Resolve<T>(new NameValueParameter(null, argument));
        }
    }
}
