/*
 * Keeps a minimal dependency container in which each registered object is appended to a list under
 * its exact Type. Resolving returns the first object in that list, so the earliest registration
 * wins. The named overloads forward to the unnamed ones. Configure hands the caller's setup action
 * a SimpleContainerConfiguration over this container, and CreateChildContainer copies every
 * registration into a fresh container.
 */
using Melnotro.Infrastructure.Composition;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.LayerStackManager.Module.PcbIntegration.Providers
{
    public class SimpleInjectionContainer : IDIContainer
    {
        public object Engine => this;


        /// <summary>
        /// Lookup is by exact Type, so an object registered under a concrete class is not found
        /// when its interface or base type is requested.
        /// </summary>
        private readonly Dictionary<Type, List<object>> registeredTypes = new Dictionary<Type, List<object>>();


        public void Dispose()
        {
            // Every registration is dropped, so afterwards Resolve throws for any type and
            // IsRegistered returns false.
            registeredTypes.Clear();
        }

        /// <summary>
        /// Duplicates are kept: registering the same type twice appends a second entry, and
        /// ResolveAll yields both in registration order.
        /// </summary>
        public void RegisterType(Type type, object instance)
        {
            if (!registeredTypes.ContainsKey(type))
                registeredTypes.Add(type, new List<object>());

            registeredTypes[type].Add(instance);
        }

        public void Configure(Action<IContainerConfiguration> configuration)
        {
            configuration(new SimpleContainerConfiguration(this));
        }

        /// <summary>
        /// The child receives the same object references, not new instances, but it has its own
        /// dictionary, so registrations made later on either container do not reach the other.
        /// </summary>
        public IDIContainer CreateChildContainer()
        {
            var childContainer = new SimpleInjectionContainer();

            foreach (var regType in registeredTypes)
            {
                foreach (var instance in regType.Value)
                {
                    childContainer.RegisterType(regType.Key, instance);
                }
            }

            return childContainer;
        }


        public object Resolve(Type type, params CtorParameterOverride[] ctorParams)
        {
            if (registeredTypes.ContainsKey(type))
            {
                // A key only exists after RegisterType has added an entry to its list, so this
                // returns the earliest object registered for the type.
                return registeredTypes[type].FirstOrDefault();
            }
            else
            {
                // Unregistered types throw here, whereas TryResolve returns null for them.
                throw new Exception("Dependency can't be resolved");
            }
        }

        public object TryResolve(Type type, params CtorParameterOverride[] ctorParams)
        {
            if (registeredTypes.ContainsKey(type))
            {
                return registeredTypes[type].FirstOrDefault();
            }

            return null;
        }

        public object Resolve(Type type, string name, params CtorParameterOverride[] ctorParams)
        {
            return Resolve(type, ctorParams);
        }

        public object TryResolve(Type type, string name, params CtorParameterOverride[] ctorParams)
        {
            return TryResolve(type, ctorParams);
        }

        public System.Collections.IEnumerable ResolveAll(Type type, params CtorParameterOverride[] ctorParams)
        {
            if (registeredTypes.ContainsKey(type))
            {
                // The stored list itself is returned.
                return registeredTypes[type];
            }
            else
            {
                return new object[0];
            }
        }

        public bool IsRegistered(Type type)
        {
            return registeredTypes.ContainsKey(type);
        }

        public bool IsRegistered(Type type, string name)
        {
            return registeredTypes.ContainsKey(type);
        }

        public T Resolve<T>(params CtorParameterOverride[] ctorParams)
        {
            if (registeredTypes.ContainsKey(typeof(T)))
            {
                // OfType drops entries that are null or not assignable to T, so a registered type
                // can still yield default(T) here instead of throwing.
                return registeredTypes[typeof(T)].OfType<T>().FirstOrDefault();
            }
            else
            {
                throw new Exception("Dependency can't be resolved");
            }
        }

        public T TryResolve<T>(params CtorParameterOverride[] ctorParams)
        {
            if (registeredTypes.ContainsKey(typeof(T)))
            {
                return registeredTypes[typeof(T)].OfType<T>().FirstOrDefault();
            }

            return default(T);
        }

        public T Resolve<T>(string name, params CtorParameterOverride[] ctorParams)
        {
            return Resolve<T>(ctorParams);
        }

        public T TryResolve<T>(string name, params CtorParameterOverride[] ctorParams)
        {
            return TryResolve<T>(ctorParams);
        }

        public IEnumerable<T> ResolveAll<T>(bool includeDefault = false, params CtorParameterOverride[] ctorParams)
        {
            return ResolveAll(typeof(T)).OfType<T>();
        }

        public bool IsRegistered<T>()
        {
            return registeredTypes.ContainsKey(typeof(T));
        }

        public bool IsRegistered<T>(string name)
        {
            return IsRegistered<T>();
        }
    }
}
