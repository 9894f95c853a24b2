/*
 * Prepares a dependency-injection container for the material library component. It requires a UI
 * hosting provider in the container and throws without one. It then records the assembly's folder
 * and the host's user data folder in static properties, creating the user folder if it is missing.
 * Messenger, settings storage and settings data source are registered only when the container
 * lacks them, so existing registrations are kept. The library data source, service factories and
 * grid metadata providers are registered on every call.
 */
using System;
using System.IO;
using System.Reflection;
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.DataSource;
using Melnotro.ExtensibleLibraries.Service;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.ExtensibleLibraries.Wpf.Implementation;
using Melnotro.Infrastructure.Components.Hosting;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Composition.Extensions;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Messaging.GalaSoft;
using Melnotro.Infrastructure.Settings;
using Melnotro.Infrastructure.Wpf.Components;
using Melnotro.Infrastructure.Wpf.Components.Hosting;
using Melnotro.MaterialLibrary.Services;
using Environment = System.Environment;

namespace Melnotro.MaterialLibrary.Component.Configuration
{
    /// <summary>
    /// Static state: BinDirectory and UserDirectory hold the values from the most recent
    /// SetupComponentContainer call, whichever container it was for, and every reader shares them.
    /// </summary>
    static class Config
    {
        public static string BinDirectory { get; private set; }

        public static string UserDirectory { get; private set; }

        /// <summary>
        /// Source names: the shipped library source uses the first, and the component uses the
        /// second for the user's own library and for imported or exported files.
        /// </summary>
        public static readonly string MelnotroSourceName = "Melnotro";

        public static readonly string UserSourceName = "User";

        public static void SetupComponentContainer(MaterialLibraryComponent component, IDIContainer container)
        {
            // A null result means the container has no hosting provider, and the component cannot
            // run without a host, so setup stops here with the component descriptor in the
            // message.
            var hostingProvider = container.TryResolve<IUIComponentHostingProvider>();
            if (hostingProvider == null)
            {
                throw new Exception(string.Format("Component {0} can not be self-hosted", component.ComponentDescriptor));
            }

            // Folder of this assembly's file; the component looks for Data\MelnotroLibrary.xml
            // beneath it.
            BinDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            UserDirectory = hostingProvider.UserDataLocation;

            if (!Directory.Exists(UserDirectory))
            {
                Directory.CreateDirectory(UserDirectory);
            }

            // Each IsRegistered guard keeps a registration already made in this container instead
            // of replacing it with the default.
            if (!container.IsRegistered<IMessenger>())
            {
                container.Configure(config =>
                    config.RegisterType<IMessenger, GalaSoftMessenger>(LifetimePolicy.ContainerSingleton));
            }

            if (!container.IsRegistered<ISettingsStorageService>())
            {
                // Settings are stored per component, under the roaming application data folder
                // plus Melnotro and the component id.
                var componentSettingsPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Melnotro\\" + hostingProvider.ComponentId);
                if (!Directory.Exists(componentSettingsPath))
                {
                    Directory.CreateDirectory(componentSettingsPath);
                }

                // The file path reaches FileSettingsStorage through its storageFilePath
                // constructor parameter, and ContainerSingleton gives one storage instance per
                // container.
                var userSettingsPath = Path.Combine(componentSettingsPath, "Settings.xml");
                container.Configure(config =>
                    config.RegisterType<ISettingsStorageService, FileSettingsStorage>(LifetimePolicy.ContainerSingleton, new CtorParameterOverride("storageFilePath", userSettingsPath)));
            }

            if (!container.IsRegistered<ISettingsDataSource>())
            {
                container.Configure(config =>
                    config.RegisterType<ISettingsDataSource, SettingsDataSource>(LifetimePolicy.ContainerSingleton));
            }

            // Unlike the guarded registrations above, these are made on every call, whatever the
            // container already holds.
            container.Configure(config =>
            {
                config.RegisterType<IExtensibleLibraryDataSource, ExtensibleLibraryDataSource>(LifetimePolicy.ContainerSingleton);
                config.RegisterType<IServiceClientFactory, DefaultServiceClientFactory>();

                //we need to instancieate xml extensible library service and IO service in order to open xml file source
                config.RegisterType<IExtensibleLibraryService, ExtensibleLibraryService>("ExtensibleLibraryServiceFromFile",
                    new CtorParameterOverride("storageFilePath", "storageFilePath parameter must be overriden"),
                    new CtorParameterOverride("isReadOnly", true));
                // The two named registrations let callers choose, by name, whether
                // ExtensibleLibraryService is built from a file path or from a Stream.
                config.RegisterType<IExtensibleLibraryService, ExtensibleLibraryService>("ExtensibleLibraryServiceFromStream",
                    new CtorParameterOverride("stream", typeof(Stream), "stream parameter must be overriden"));

                // Providers for grid settings ids, columns, attached properties and property
                // visual metadata, one instance each per container.
                config.RegisterType<IEntityGridSettingsIdProvider, EntityGridSettingsIdProvider>(LifetimePolicy.ContainerSingleton);
                config.RegisterType<IColumnsProvider, MaterialLibraryColumnProvider>(LifetimePolicy.ContainerSingleton);
                config.RegisterType<IAttachedPropertiesProvider, AttachedPropertiesProvider>(LifetimePolicy.ContainerSingleton);
                config.RegisterType<IPropertyVisualMetadataProvider, PropertyVisualMetadataProvider>(
                    LifetimePolicy.ContainerSingleton);
            });
        }
    }
}
