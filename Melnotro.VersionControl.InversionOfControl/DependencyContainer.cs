using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.VersionControl.InversionOfControl
{
    /// <summary>
    /// How long a resolved object lives: a new one for every resolve, or one for the container.
    /// </summary>
    public enum Lifetime
    {
        Transient,
        Singleton
    }

    /// <summary>
    /// Maps service types to implementations or instances. Implementations are created through
    /// their public constructor with the most parameters, each parameter being resolved from the
    /// container in turn. Register returns the container so registrations can be chained.
    /// </summary>
    public class DependencyContainer
    {
        private class Registration
        {
            public Type Implementation;
            public Lifetime Lifetime;
            public object Instance;
            public bool HasInstance;
        }

        private readonly Dictionary<Type, Registration> registrations = new Dictionary<Type, Registration>();
        private readonly object sync = new object();

        public DependencyContainer Register<TService, TImplementation>(Lifetime lifetime = Lifetime.Transient)
            where TImplementation : TService
        {
            lock (sync)
            {
                registrations[typeof(TService)] = new Registration { Implementation = typeof(TImplementation), Lifetime = lifetime };
            }

            return this;
        }

        public DependencyContainer RegisterInstance<TService>(TService instance, Lifetime lifetime = Lifetime.Singleton)
        {
            lock (sync)
            {
                registrations[typeof(TService)] = new Registration { Instance = instance, HasInstance = true, Lifetime = lifetime };
            }

            return this;
        }

        /// <summary>Registers an object the caller has already obtained (e.g. from the host).</summary>
        public DependencyContainer RegisterInstanceFactoryMethodFor<TService>(TService instance, Lifetime lifetime = Lifetime.Singleton)
        {
            return RegisterInstance(instance, lifetime);
        }

        public TService Resolve<TService>()
        {
            return (TService)Resolve(typeof(TService), new Stack<Type>());
        }

        private object Resolve(Type service, Stack<Type> resolving)
        {
            Registration registration;
            lock (sync)
            {
                registrations.TryGetValue(service, out registration);
            }

            if (registration == null)
            {
                throw new InvalidOperationException($"No registration for {service.FullName}.");
            }

            if (registration.HasInstance)
            {
                return registration.Instance;
            }

            if (resolving.Contains(service))
            {
                throw new InvalidOperationException($"Circular dependency while resolving {service.FullName}.");
            }

            resolving.Push(service);
            try
            {
                var constructor = registration.Implementation.GetConstructors()
                    .OrderByDescending(c => c.GetParameters().Length)
                    .First();
                var arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType, resolving)).ToArray();
                var instance = constructor.Invoke(arguments);

                if (registration.Lifetime == Lifetime.Singleton)
                {
                    lock (sync)
                    {
                        // A singleton created meanwhile on another thread wins.
                        if (registration.HasInstance)
                        {
                            return registration.Instance;
                        }

                        registration.Instance = instance;
                        registration.HasInstance = true;
                    }
                }

                return instance;
            }
            finally
            {
                resolving.Pop();
            }
        }
    }
}
