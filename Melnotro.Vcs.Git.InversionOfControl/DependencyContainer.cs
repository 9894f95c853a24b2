using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melnotro.Vcs.Git.InversionOfControl
{
    /// <summary>
    /// PerRequest and Transient give a new object for every resolve, Singleton one for the container.
    /// </summary>
    public enum Lifetime
    {
        Transient,
        PerRequest,
        Singleton
    }

    /// <summary>
    /// Maps service types to implementations or instances. An implementation is created through its
    /// public constructor with the most parameters: the arguments given at registration fill the
    /// first parameters, the rest are resolved from the container (a parameter with a default value
    /// that has no registration takes its default). A registered Func&lt;T&gt; implementation
    /// resolves to a factory that resolves T on each call; an unregistered class is created as if
    /// registered transient.
    /// </summary>
    public class DependencyContainer
    {
        private class Registration
        {
            public Type Implementation;
            public Lifetime Lifetime;
            public object[] Arguments;
            public object Instance;
            public bool HasInstance;
        }

        private readonly Dictionary<Type, Registration> registrations = new Dictionary<Type, Registration>();
        private readonly object sync = new object();

        public DependencyContainer Register<TService, TImplementation>(Lifetime lifetime = Lifetime.Transient, params object[] arguments)
            where TImplementation : TService
        {
            lock (sync)
            {
                registrations[typeof(TService)] = new Registration { Implementation = typeof(TImplementation), Lifetime = lifetime, Arguments = arguments ?? new object[0] };
            }

            return this;
        }

        public DependencyContainer Register<TImplementation>(Lifetime lifetime = Lifetime.Transient)
        {
            return Register<TImplementation, TImplementation>(lifetime);
        }

        public DependencyContainer RegisterInstanceFactoryMethodFor<TService>(TService instance, Lifetime lifetime = Lifetime.Singleton)
        {
            lock (sync)
            {
                registrations[typeof(TService)] = new Registration { Instance = instance, HasInstance = true, Lifetime = lifetime };
            }

            return this;
        }

        public TService Resolve<TService>()
        {
            return (TService)Resolve(typeof(TService), new Stack<Type>());
        }

        private bool IsRegistered(Type service)
        {
            lock (sync)
            {
                return registrations.ContainsKey(service) || (service.IsGenericType && service.GetGenericTypeDefinition() == typeof(Func<>) && registrations.ContainsKey(service.GetGenericArguments()[0]));
            }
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
                if (service.IsGenericType && service.GetGenericTypeDefinition() == typeof(Func<>))
                {
                    return CreateFactory(service.GetGenericArguments()[0]);
                }

                if (service.IsClass && !service.IsAbstract)
                {
                    registration = new Registration { Implementation = service, Lifetime = Lifetime.Transient, Arguments = new object[0] };
                }
                else
                {
                    throw new InvalidOperationException($"No registration for {service.FullName}.");
                }
            }

            if (registration.HasInstance)
            {
                return registration.Instance;
            }

            var implementation = registration.Implementation;
            if (implementation.IsGenericType && implementation.GetGenericTypeDefinition() == typeof(Func<>))
            {
                return CreateFactory(implementation.GetGenericArguments()[0]);
            }

            if (resolving.Contains(service))
            {
                throw new InvalidOperationException($"Circular dependency while resolving {service.FullName}.");
            }

            resolving.Push(service);
            try
            {
                var constructor = implementation.GetConstructors().OrderByDescending(c => c.GetParameters().Length).First();
                var parameters = constructor.GetParameters();
                var arguments = new object[parameters.Length];
                for (var i = 0; i < parameters.Length; i++)
                {
                    if (i < registration.Arguments.Length)
                    {
                        arguments[i] = registration.Arguments[i];
                    }
                    else if (parameters[i].HasDefaultValue && !IsRegistered(parameters[i].ParameterType))
                    {
                        arguments[i] = parameters[i].DefaultValue;
                    }
                    else
                    {
                        arguments[i] = Resolve(parameters[i].ParameterType, resolving);
                    }
                }

                var instance = constructor.Invoke(arguments);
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
                    }
                }

                return instance;
            }
            finally
            {
                resolving.Pop();
            }
        }

        private object CreateFactory(Type resultType)
        {
            var method = typeof(DependencyContainer).GetMethod(nameof(Resolve), BindingFlags.Public | BindingFlags.Instance).MakeGenericMethod(resultType);
            return Delegate.CreateDelegate(typeof(Func<>).MakeGenericType(resultType), this, method);
        }
    }
}
