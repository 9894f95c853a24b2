/*
 * Gathers the static setup for the material library module: identity constants, a hook that merges
 * resources into the WPF theme, and the two steps that build its dependency container.
 * CreateModuleContainer makes the container and registers a hosting provider built from the
 * module. SetupComponentContainer must run afterwards on that same container, because it resolves
 * that provider to get the assembly resolver used to scan the module directory for components. It
 * then records the module directory and registers the precision provider, component provider,
 * options manager, messaging, settings storage, window factory and the interactive dialog
 * processes.
 */
using System.IO;
using System.Reflection;
using System.Windows;
using Melnotro.AEOAPI.Utils.Legacy;
using Melnotro.Controls.Wpf;
using Melnotro.Controls.Wpf.Helpers;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.AppDomains;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Components.Hosting;
using Melnotro.Infrastructure.Components.Resolvers;
using Melnotro.Infrastructure.Composition.Extensions;
using Melnotro.Infrastructure.Composition.Unity;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.Interactivity.Choice;
using Melnotro.Infrastructure.Interactivity.Confirmation;
using Melnotro.Infrastructure.Interactivity.FileDialogs;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Messaging.GalaSoft;
using Melnotro.Infrastructure.Settings;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Components.Hosting;
using Melnotro.Infrastructure.Wpf.Implementation;
using Melnotro.Infrastructure.Wpf.Interactivity.Choice;
using Melnotro.Infrastructure.Wpf.Interactivity.Confirmation;
using Melnotro.Infrastructure.Wpf.Interactivity.FileDialogs;
using Melnotro.Infrastructure.Wpf.Messaging;
using Melnotro.Infrastructure.Wpf.Settings;
using Melnotro.MaterialLibrary.Module.DataStrorage;
using Melnotro.MaterialLibrary.Module.Models.TableView;
using Melnotro.MaterialLibrary.Module.Services;
using Melnotro.MaterialLibrary.Module.Settings;
using Melnotro.MaterialLibrary.Module.Settings.SystemOptions;
using Melnotro.MaterialLibrary.Module.Settings.SystemOptions.Authentication;
using Melnotro.MaterialLibrary.Module.Settings.SystemOptions.Help;
using Melnotro.MaterialLibrary.Module.Settings.SystemOptions.LibraryData;
using Melnotro.MaterialLibrary.Module.Settings.SystemOptions.Search;
using Melnotro.MaterialLibrary.Module.ViewModels;
using Melnotro.MaterialLibrary.Module.Views.Details;
using Melnotro.MaterialLibrary.Module.Views.LibraryExplorer;
using CCAPI_Document;
using One_Click_Assembly;
using RT_ClientServerInterface;
using IMessage = Melnotro.Infrastructure.Messaging.IMessage;

namespace Melnotro.MaterialLibrary.Module.Component.Configuration
{
    /// <summary>
    /// This class contains all the stuff that should eventually
    /// be moved to a formal configuration file.
    /// </summary>
    internal static class Config
    {
        /// <summary>
        /// Set only by SetupComponentContainer, so it stays null until that method has run; it then
        /// holds the folder of the executing assembly.
        /// </summary>
        public static string ModuleDirectory { get; private set; }

        public static string UserDirectory { get; private set; }

        /// <summary>
        /// Returned as the hosting provider's ComponentId.
        /// </summary>
        public const string ComponentId = "MaterialLibraryModule";
        public const string ComponentSectionKey = "Component";

        public static readonly string MelnotroSourceName = "Melnotro";
        public static readonly string UserSourceName = "User";

        /// <summary>
        /// This method is expected to be called here to help the WPF UI
        /// framework find the resources related to the MaterialLibraryDxpModule
        /// (look for MergedDictionary in ThemeManager class)
        /// </summary>
        /// <param name="resourceDictionary"></param>
        public static void AttachApplicationResources(ResourceDictionary resourceDictionary)
        {
            // Merges the given dictionary through the theme manager; the hosting provider calls
            // this from its constructor with its own resource dictionary.
            Melnotro.Controls.Wpf.Themes.ThemeManager.MergedDictionary(resourceDictionary);
        }

        /// <summary>
        /// This is a counterpart to the <see cref="AttachApplicationResources"/>
        /// method.
        /// </summary>
        public static void DetachApplicationResources(ResourceDictionary resourceDictionary)
        {
        }

        /// <summary>
        /// Creates the container and registers one hosting provider, built from the module, under
        /// both hosting interfaces, so either lookup yields the same object and its single assembly
        /// resolver.
        /// </summary>
        public static IDIContainer CreateModuleContainer(MaterialLibraryDxpModule dxpModule)
        {
            var componentHostingProvider = new DxpUIComponentHostingProvider(dxpModule);

            var container = new UnityContainerAdapter();
            container.Configure(config =>
                                {
                                    config.RegisterInstance<IUIComponentHostingProvider>(componentHostingProvider,
                                                                                         LifetimePolicy.Singleton);
                                    // This second registration uses the External policy rather
                                    // than Singleton; SetupComponentContainer resolves the
                                    // provider through this interface.
                                    config.RegisterInstance<IComponentHostingProvider>(componentHostingProvider,
                                                                                       LifetimePolicy.External);
                                });
            return container;
        }

        /// <summary>
        /// This will be later made configurable by passing a delegate.
        /// </summary>
        /// <param name="container"></param>
        public static void SetupComponentContainer(MaterialLibraryModuleComponent component, IDIContainer container)
        {
            // Requires CreateModuleContainer to have registered IComponentHostingProvider on this
            // container first, because its resolver is needed for the directory scan below.
            var hostingProvider = container.Resolve<IComponentHostingProvider>();
            // E.g. an assembly at C:\A\B\m.dll gives C:\A\B.
            ModuleDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var componentProvider = new ComponentProvider();
            // Built from the client's options manager and its application-data folder before the
            // registrations below; the folder lookup uses null-conditional calls, so a null client
            // API passes null as the folder.
            var precisionProvider = new PcbPrecisionProvider(
                DXP.GlobalVars.Client.GetOptionsManager(),
                DXP.GlobalVars.Client?.GetClientAPI()?.SpecialFolder_MelnotroApplicationData());
            // Searches ModuleDirectory and every subdirectory for components, loading them through
            // the hosting provider's assembly resolver.
            componentProvider.AddFromDirectory(ModuleDirectory, hostingProvider.AssemblyResolver,
                                               SearchOption.AllDirectories);
            container.Configure(
                config =>
                {
                    // The precision and component providers are registered as ready instances, so
                    // resolving either returns the object built above.
                    config.RegisterInstance<IPrecisionProvider>(precisionProvider, LifetimePolicy.Singleton);                                      
                    config.RegisterInstance<IComponentProvider>(componentProvider, LifetimePolicy.Singleton);
                    config.RegisterInstance<IOptionsManager>(DXP.GlobalVars.Client.GetOptionsManager(), LifetimePolicy.Singleton);
                    // Types registered from here on are constructed by the container on resolve,
                    // once each under the Singleton policy.
                    config.RegisterType<IComponentLoader, ComponentLoader>(LifetimePolicy.Singleton);
                    config.RegisterType<IMessenger, GalaSoftMessenger>(LifetimePolicy.Singleton);
                    // The overrides supply constructor arguments by parameter name: module name
                    // MaterialLibrary, an empty settings path, and Registry as both the read and
                    // write storage type. These names must match the DxpSettingsStorage
                    // constructor's parameter names.
                    config.RegisterType<ISettingsStorageService, DxpSettingsStorage>(LifetimePolicy.Singleton,
                                                                                     new CtorParameterOverride(
                                                                                         "serverModuleName",
                                                                                         "MaterialLibrary"),
                                                                                     new CtorParameterOverride(
                                                                                         "settingsPath", ""),
                                                                                     new CtorParameterOverride(
                                                                                         "readStorageType",
                                                                                         DxpSettingsStorage.StorageType
                                                                                                           .Registry),
                                                                                     new CtorParameterOverride(
                                                                                         "writeStorageType",
                                                                                         DxpSettingsStorage.StorageType
                                                                                                           .Registry));
                    config.RegisterType<ISettingsDataSource, SettingsDataSource>(LifetimePolicy.Singleton);
                    config.RegisterType<IWindowFactory, WindowFactory>(LifetimePolicy.Singleton);
                    // The four dialog processes are registered without a lifetime policy, unlike
                    // the registrations above, so they get the container's default lifetime.
                    config.RegisterType<IInteractiveProcess<ConfirmationProcessContext>, ConfirmationProcess>();
                    config.RegisterType<IInteractiveProcess<ChoiceContext>, ChoiceProcess>();
                    config.RegisterType<IInteractiveProcess<FileOpenContext>, FileOpenProcess>();
                    config.RegisterType<IInteractiveProcess<FileSaveContext>, FileSaveProcess>();
                });                                            
        }
    }
}
