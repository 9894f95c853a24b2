using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Melnotro.Infrastructure.Composition
{
    /// <summary>
    /// How long a registered object lives. Several names are other spellings of the same policy.
    /// </summary>
    public enum LifetimePolicy
    {
        /// <summary>A new object on every resolve.</summary>
        Transient,
        /// <summary>One object for the registration, shared by child containers; disposed with the container.</summary>
        Singleton,
        /// <summary>One object for each container that resolves it.</summary>
        PerContainer,
        /// <summary>One object for the registration, owned by someone else: never disposed by the container.</summary>
        External,

        Singelton = Singleton,
        Singletone = Singleton,
        ContainerControlled = Singleton,
        ContainerController = Singleton,
        ContainerSingleton = Singleton,
        Instance = PerContainer,
    }

    /// <summary>
    /// A value for a named constructor parameter, given at registration or at resolve time.
    /// </summary>
    public class CtorParameterOverride
    {
        public CtorParameterOverride(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public CtorParameterOverride(string parameterName, Type parameterType, object value)
            : this(parameterName, value)
        {
            ParameterType = parameterType;
        }

        public string ParameterName { get; }
        public Type ParameterType { get; }
        public object Value { get; }
    }

    /// <summary>
    /// Registers types and instances in a container.
    /// </summary>
    public interface IContainerConfiguration
    {
        IContainerConfiguration RegisterInstance(Type type, string name, object instance, LifetimePolicy lifetime = LifetimePolicy.PerContainer);

        IContainerConfiguration RegisterType(Type typeFrom, Type typeTo, string name, LifetimePolicy lifetime, params CtorParameterOverride[] ctorParams);
    }

    /// <summary>
    /// A dependency injection container.
    /// </summary>
    public interface IDIContainer : IDisposable
    {
        /// <summary>The object doing the work (the container itself, or a wrapped one).</summary>
        object Engine { get; }

        void Configure(Action<IContainerConfiguration> configuration);
        IDIContainer CreateChildContainer();

        object Resolve(Type type, params CtorParameterOverride[] ctorParams);
        object TryResolve(Type type, params CtorParameterOverride[] ctorParams);
        object Resolve(Type type, string name, params CtorParameterOverride[] ctorParams);
        object TryResolve(Type type, string name, params CtorParameterOverride[] ctorParams);
        IEnumerable ResolveAll(Type type, params CtorParameterOverride[] ctorParams);
        bool IsRegistered(Type type);
        bool IsRegistered(Type type, string name);

        T Resolve<T>(params CtorParameterOverride[] ctorParams);
        T TryResolve<T>(params CtorParameterOverride[] ctorParams);
        T Resolve<T>(string name, params CtorParameterOverride[] ctorParams);
        T TryResolve<T>(string name, params CtorParameterOverride[] ctorParams);
        /// <summary>All named registrations of T, and the unnamed one too when <paramref name="includeDefault"/>.</summary>
        IEnumerable<T> ResolveAll<T>(bool includeDefault = false, params CtorParameterOverride[] ctorParams);
        bool IsRegistered<T>();
        bool IsRegistered<T>(string name);
    }

    public static class ContainerConfigurationExtensions
    {
        public static IContainerConfiguration RegisterType<TFrom, TTo>(this IContainerConfiguration config, LifetimePolicy lifetimePolicy = LifetimePolicy.Transient, params CtorParameterOverride[] overrides)
            where TTo : TFrom =>
            config.RegisterType(typeof(TFrom), typeof(TTo), null, lifetimePolicy, overrides);

        public static IContainerConfiguration RegisterType<TFrom, TTo>(this IContainerConfiguration config, string named, LifetimePolicy lifetimePolicy = LifetimePolicy.Transient, params CtorParameterOverride[] overrides)
            where TTo : TFrom =>
            config.RegisterType(typeof(TFrom), typeof(TTo), named, lifetimePolicy, overrides);

        public static IContainerConfiguration RegisterType<TFrom, TTo>(this IContainerConfiguration config, string named, params CtorParameterOverride[] overrides)
            where TTo : TFrom =>
            config.RegisterType(typeof(TFrom), typeof(TTo), named, LifetimePolicy.Transient, overrides);

        public static IContainerConfiguration RegisterType<T>(this IContainerConfiguration config, LifetimePolicy lifetimePolicy = LifetimePolicy.Transient, params CtorParameterOverride[] overrides) =>
            config.RegisterType(typeof(T), typeof(T), null, lifetimePolicy, overrides);

        public static IContainerConfiguration RegisterInstance<T>(this IContainerConfiguration config, T instance, LifetimePolicy lifetimePolicy = LifetimePolicy.Singleton) =>
            config.RegisterInstance(typeof(T), null, instance, lifetimePolicy);

        public static IContainerConfiguration RegisterInstance<T>(this IContainerConfiguration config, string named, T instance, LifetimePolicy lifetimePolicy = LifetimePolicy.Singleton) =>
            config.RegisterInstance(typeof(T), named, instance, lifetimePolicy);
    }

    public static class DIContainerExtensions
    {
        public static IEnumerable<T> ResolveAll<T>(this IDIContainer container, params CtorParameterOverride[] ctorParams) =>
            container.ResolveAll<T>(false, ctorParams);
    }
}
