using System.Linq;
using System.Reflection;
using Autofac;
using Autofac.Builder;
using Autofac.Core;
using MELMELIA.Settings;

namespace MELMELIA.DI
{
    public static class SettingsFolderRegistrationExtensions
    {
        /// <summary>
        /// Gives the component's <see cref="ISettingsStoreFolder"/> constructor parameter the
        /// folder <paramref name="folderId"/> of the settings store.
        /// </summary>
        public static IRegistrationBuilder<TLimit, TActivatorData, TStyle> ApplySettingsFolderId<TLimit, TActivatorData, TStyle>(
            this IRegistrationBuilder<TLimit, TActivatorData, TStyle> registration, FolderId folderId)
            where TActivatorData : ReflectionActivatorData
        {
            return registration.WithParameter(new ResolvedParameter(
                (p, c) => p.ParameterType == typeof(ISettingsStoreFolder),
                (p, c) => c.Resolve<ISettingsStoreContainer>().OpenFolder(folderId)));
        }
    }

    public static class AssemblyRegistrationExtensions
    {
        /// <summary>
        /// Registers the components of the module's assembly: every class with a
        /// <see cref="LifetimeAttribute"/> (unless marked for manual registration), as itself and
        /// its interfaces, with its lifetime and, where it names one, its settings folder.
        /// </summary>
        public static void RegisterAssembly(this ContainerBuilder builder, Autofac.Module module)
        {
            var types = module.GetType().Assembly.GetTypes()
                .Where(t => t.IsClass && !t.IsAbstract && !t.IsGenericTypeDefinition)
                .Where(t => t.GetCustomAttribute<LifetimeAttribute>() is { ManualRegistration: false } attr && attr.Lifetime != Lifetime.NotRegistered);

            foreach (var type in types)
            {
                var registration = builder.RegisterType(type).AsSelf().AsImplementedInterfaces().ApplyLifetime();
                var folder = type.GetCustomAttribute<SettingsFolderIdAttribute>();
                if (folder != null)
                {
                    registration.ApplySettingsFolderId(folder.FolderId);
                }
            }
        }
    }

    public static class NoProjectFallbackRegistrationExtensions
    {
        /// <summary>
        /// Registers <typeparamref name="TService"/> as <typeparamref name="TImplementation"/>, or as
        /// <typeparamref name="TFallback"/> where the implementation cannot be made because no
        /// project is open (its project services are not registered).
        /// </summary>
        public static void RegisterTypeWithNoProjectFallback<TService, TImplementation, TFallback>(this ContainerBuilder builder)
            where TImplementation : TService
            where TFallback : TService
        {
            builder.RegisterType<TFallback>().AsSelf().PreserveExistingDefaults();
            builder.Register<TService>(c =>
            {
                try
                {
                    return c.Resolve<TImplementation>();
                }
                catch (DependencyResolutionException)
                {
                    return c.Resolve<TFallback>();
                }
            });
        }
    }
}
