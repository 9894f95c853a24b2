/*
 * Builds and fills the dependency-injection container for the layer stack manager module.
 * CreateModuleContainer makes a container that holds the host's component hosting provider.
 * SetupComponentContainer then resolves that provider and scans the module's folder tree for
 * components. It registers settings, messaging, window, dialog, serialization and integration
 * services, and last registers the MaterialLibrary server when it can be found or started.
 * ModuleDirectory is static state that setup fills in, so its value is shared by every caller.
 */
using System.IO;
using System.Reflection;
using System.Windows;

using Melnotro.Controls.Wpf.Themes;
using Melnotro.Dxp.Common;
using Melnotro.Dxp.Forms;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Components.Hosting;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Composition.Unity;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.Interactivity.FileDialogs;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Messaging.GalaSoft;
using Melnotro.Infrastructure.Mvc;
using Melnotro.Infrastructure.Reflection;
using Melnotro.Infrastructure.Settings;
using Melnotro.Infrastructure.Units;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Components;
using Melnotro.Infrastructure.Wpf.Components.Hosting;
using Melnotro.Infrastructure.Wpf.Common;
using Melnotro.Infrastructure.Wpf.Implementation;
using Melnotro.Infrastructure.Wpf.Interactivity.Choice;
using Melnotro.Infrastructure.Wpf.Interactivity.FileDialogs;
using Melnotro.Infrastructure.Wpf.Mvc;
using Melnotro.Infrastructure.Wpf.Styling;
using Melnotro.Infrastructure.Wpf.Units;
using Melnotro.LayerStackManager.Component.Components;
using Melnotro.LayerStackManager.Component.Configuration;
using Melnotro.LayerStackManager.Dimensional;
using Melnotro.LayerStackManager.Gerber;
using Melnotro.LayerStackManager.Integrations;
using Melnotro.LayerStackManager.IoIntegration;
using Melnotro.LayerStackManager.Messages;
// using Melnotro.LayerStackManager.Resources; (no such namespace; declaring it would hide the Resources class elsewhere)
using Melnotro.LayerStackManager.Services;
using Melnotro.LayerStackManager.Module.IppIntegration;
using Melnotro.LayerStackManager.Module.DxpIntegration;
using Melnotro.LayerStackManager.Module.Serialization;
using DxpSettingsStorage = Melnotro.LayerStackManager.Module.DxpSettings.DxpSettingsStorage;
using DxpSettings = Melnotro.LayerStackManager.Module.DxpSettings;
using Confirmation = Melnotro.Infrastructure.Interactivity.Confirmation;
using Choice = Melnotro.Infrastructure.Interactivity.Choice;
using RT_ClientServerInterface;

namespace Melnotro.LayerStackManager.Module.Component.Configuration
{
	internal static class Config
	{
		public const string ComponentId = "LayerStackManagerModule";
		public const string ComponentSectionKey = "Component";

		public static readonly string MelnotroSourceName = "Melnotro";
		public static readonly string UserSourceName = "User";

		/// <summary>
		/// Set to the folder of the executing assembly by SetupComponentContainer; it stays null
		/// until that runs.
		/// </summary>
		public static string ModuleDirectory { get; private set; }
		public static string UserDirectory { get; private set; }

		#region Module Container Setup

		public static void AttachApplicationResources(ResourceDictionary resourceDictionary)
		{
			ThemeManager.MergedDictionary(resourceDictionary);
		}

		public static void DetachApplicationResources(ResourceDictionary resourceDictionary)
		{
		}

		/// <summary>
		/// One hosting provider instance backs two registrations: IUIComponentHostingProvider with
		/// Singleton lifetime and IComponentHostingProvider with External lifetime, so both
		/// interfaces resolve to the same object. SetupComponentContainer depends on the second
		/// registration.
		/// </summary>
		public static IDIContainer CreateModuleContainer(LayerStackManagerDxpModule dxpModule)
		{
			var componentHostingProvider = new DxpUIComponentHostingProvider(dxpModule);

			var container = new UnityContainerAdapter();
			container.Configure(config =>
			{
				config.RegisterInstance<IUIComponentHostingProvider>(componentHostingProvider, LifetimePolicy.Singleton);

				// Support for custom UI components
				config.RegisterInstance<IComponentHostingProvider>(componentHostingProvider, LifetimePolicy.External);
			});
			return container;
		}

		public static void SetupComponentContainer(LayerStackManagerModuleComponent component, IDIContainer container)
		{
			// Needs IComponentHostingProvider to be registered already, as CreateModuleContainer
			// does; its assembly resolver is used to load the components found below.
			var hostingProvider = container.Resolve<IComponentHostingProvider>();

			// Uses the location of the assembly this code runs in, so components are looked for
			// next to the module rather than in the process's working directory.
			ModuleDirectory = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

			var componentProvider = new ComponentProvider();
			// AllDirectories makes the scan include every subfolder of the module directory, not
			// just the top level.
			componentProvider.AddFromDirectory(ModuleDirectory, hostingProvider.AssemblyResolver, SearchOption.AllDirectories);

			container.Configure(config =>
			{
				config.RegisterInstance<IComponentProvider>(componentProvider, LifetimePolicy.Singleton);
				// The host's options manager is fetched once, here, and that same instance is
				// handed out afterwards.
				config.RegisterInstance<IOptionsManager>(DXP.GlobalVars.Client.GetOptionsManager(), LifetimePolicy.Singleton);
				config.RegisterType<IComponentLoader, ComponentLoader>(LifetimePolicy.Singleton);
				config.RegisterType<IMessenger, GalaSoftMessenger>(LifetimePolicy.Singleton);
				// Constructor arguments are matched by parameter name: the settings belong to the
				// LayerStackManager server module and are both read from and written to the
				// registry storage type.
				config.RegisterType<ISettingsStorageService, DxpSettingsStorage>(LifetimePolicy.Singleton,
					new CtorParameterOverride("serverModuleName", "LayerStackManager"),
					new CtorParameterOverride("settingsPath", ""),
					new CtorParameterOverride("readStorageType", DxpSettingsStorage.StorageType.Registry),
					new CtorParameterOverride("writeStorageType", DxpSettingsStorage.StorageType.Registry));
				config.RegisterType<ISettingsDataSource, SettingsDataSource>(LifetimePolicy.Singleton);

				config.RegisterType<IWindowFactory, WindowFactory>(LifetimePolicy.Singleton);

				config.RegisterType<IInteractiveProcess<Confirmation.MessageProcessContext>, DxpMessageProcess>();
				config.RegisterType<IInteractiveProcess<Confirmation.ConfirmationProcessContext>, DxpConfirmationProcess>();
				config.RegisterType<IInteractiveProcess<Choice.ChoiceContext>, ChoiceProcess>();
				config.RegisterType<IInteractiveProcess<FileOpenContext>, FileOpenProcess>();
				config.RegisterType<IInteractiveProcess<FileSaveContext>, FileSaveProcess>();

				// Named registration, so this serializer is resolved under the name
				// StackupDocumentKvlSerializer_V8_0.
				config.RegisterType<IStackupDocumentDataSerializerEngine, StackupDocumentKvlSerializer_V8_0>("StackupDocumentKvlSerializer_V8_0");

				config.RegisterType<IIntegrationService, IPPIntegrationService>(LifetimePolicy.Singleton);
			});

			// The material library is a server module that may not be running yet: it is looked
			// up, started if missing, then looked up once more.
			var server = component.DxpModule.Client;
			var materialLibraryServer = server.GetServerModuleByName("MaterialLibrary");
			if (materialLibraryServer == null)
			{
				if (server.StartServer("MaterialLibrary"))
				{
					materialLibraryServer = server.GetServerModuleByName("MaterialLibrary");
				}
			}
			if (materialLibraryServer != null)
			{
				// Registered only when the server object implements IMaterialLibrary. If the
				// server can't be found or started, or has another type, nothing is registered and
				// setup still ends normally.
				if (materialLibraryServer is Melnotro.MaterialLibrary.IMaterialLibrary materialLibrary)
				{
					container.Configure(config =>
					{
						config.RegisterInstance<Melnotro.MaterialLibrary.IMaterialLibrary>(materialLibrary, LifetimePolicy.External);
					});
				}
			}
		}

		#endregion
	}
}
