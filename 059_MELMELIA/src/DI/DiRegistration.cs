using System;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using Autofac;
using Autofac.Builder;
using MELMELIA.Common.Container;
using MELMELIA.Reflection;
using MELMELIA.Win32;

namespace MELMELIA.DI
{
    /// <summary>Registration of components by their <see cref="LifetimeAttribute"/>.</summary>
    public static class LifetimeRegistrationExtensions
    {
        /// <summary>Registers the type as itself and its interfaces, with the lifetime its attribute gives.</summary>
        public static void RegisterAndConfigureType<T>(this ContainerBuilder builder) => builder.RegisterAndConfigureType(typeof(T));

        /// <summary>
        /// Registers the type as itself and its interfaces, with the lifetime its attribute gives.
        /// Types marked for manual registration are left to their own registration code.
        /// </summary>
        public static void RegisterAndConfigureType(this ContainerBuilder builder, Type type)
        {
            if (type.GetCustomAttribute<LifetimeAttribute>()?.ManualRegistration == true)
                return;
            builder.RegisterType(type).AsSelf().AsImplementedInterfaces().ApplyLifetime();
        }

        /// <summary>Lets any concrete type that is not registered otherwise (the plug-ins' assistant forms) resolve.</summary>
        public static void RegisterConcreteTypeSource(this ContainerBuilder builder) =>
            builder.RegisterSource(new Autofac.Features.ResolveAnything.AnyConcreteTypeNotAlreadyRegisteredSource());

        /// <summary>Applies the lifetime of the registered type's <see cref="LifetimeAttribute"/>; without one the default (a new instance per dependency) stays.</summary>
        public static IRegistrationBuilder<TLimit, TActivatorData, TStyle> ApplyLifetime<TLimit, TActivatorData, TStyle>(
            this IRegistrationBuilder<TLimit, TActivatorData, TStyle> registration)
            where TActivatorData : ReflectionActivatorData
        {
            var attr = registration.ActivatorData.ImplementationType.GetCustomAttribute<LifetimeAttribute>();
            return attr == null ? registration : registration.ApplyLifetime(attr.Lifetime, attr.LifetimeScopeTag);
        }

        public static IRegistrationBuilder<TLimit, TActivatorData, TStyle> ApplyLifetime<TLimit, TActivatorData, TStyle>(
            this IRegistrationBuilder<TLimit, TActivatorData, TStyle> registration, Lifetime lifetime, object scopeTag = null)
        {
            switch (lifetime)
            {
                case Lifetime.SingleInstance:
                    return registration.SingleInstance();
                case Lifetime.Scope:
                    return scopeTag == null || Equals(scopeTag, LifetimeScope.None)
                        ? registration.InstancePerLifetimeScope()
                        : registration.InstancePerMatchingLifetimeScope(scopeTag);
                default:
                    return registration.InstancePerDependency();
            }
        }
    }

    /// <summary>
    /// Fills the <see cref="AutowireAttribute"/> fields and properties of objects the container did
    /// not create from the lifetime scope, then calls their <see cref="PostAutowireAttribute"/> methods.
    /// </summary>
    public sealed class Autowirer : IAutowirer
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private readonly ILifetimeScope m_scope;

        public Autowirer(ILifetimeScope scope)
        {
            m_scope = scope;
        }

        public void Wire(object instance)
        {
            if (instance == null)
                throw new ArgumentNullException(nameof(instance));

            for (var type = instance.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(Members).Where(f => f.IsDefined(typeof(AutowireAttribute), true)))
                    field.SetValue(instance, m_scope.Resolve(field.FieldType));
                foreach (var property in type.GetProperties(Members).Where(p => p.IsDefined(typeof(AutowireAttribute), true)))
                    property.SetValue(instance, m_scope.Resolve(property.PropertyType));
            }

            // Base classes' methods run first, as their members were wired first.
            foreach (var type in instance.GetType().Hierarchy().Reverse())
                foreach (var method in type.GetMethods(Members).Where(m => m.IsDefined(typeof(PostAutowireAttribute), true)))
                    method.Invoke(instance, null);
        }

        public void Wire(params object[] instances)
        {
            foreach (object instance in instances)
                Wire(instance);
        }
    }

    /// <summary>Keeps the computer from sleeping while work that must not be interrupted runs.</summary>
    [Lifetime(Lifetime.SingleInstance)]
    public sealed class SystemPower
    {
        /// <summary>Asks the system to stay awake until the returned object is disposed; the reason is shown by powercfg /requests.</summary>
        public IDisposable PreventSleep(string reason)
        {
            var context = new ReasonContext(reason);
            IntPtr request = PowerCreateRequest(ref context);
            if (request == new IntPtr(-1))
                throw new System.ComponentModel.Win32Exception();
            PowerSetRequest(request, PowerRequestType.PowerRequestSystemRequired);
            return new Request(request);
        }

        private sealed class Request : IDisposable
        {
            private IntPtr m_handle;

            public Request(IntPtr handle)
            {
                m_handle = handle;
            }

            public void Dispose()
            {
                if (m_handle == IntPtr.Zero)
                    return;
                PowerClearRequest(m_handle, PowerRequestType.PowerRequestSystemRequired);
                CloseHandle(m_handle);
                m_handle = IntPtr.Zero;
            }
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern IntPtr PowerCreateRequest(ref ReasonContext context);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool PowerSetRequest(IntPtr request, PowerRequestType type);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool PowerClearRequest(IntPtr request, PowerRequestType type);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);
    }
}
