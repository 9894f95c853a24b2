using Autofac;
using MELMELIA.ALI;
using MELMELIA.AppsCommon.BusinessLayer;
using MELMELIA.AppsCommon.BusinessLayer.Explorer;
using MELMELIA.AppsCommon.CircuitView;
using MELMELIA.AppsCommon.CircuitView.ContextItems;
using MELMELIA.AppsCommon.CircuitView.ContextItems.Templates;
using MELMELIA.AppsCommon.ComponentSelector;
using MELMELIA.AppsCommon.PresentationLayer.Controls.CPLDEditor.Model;
using MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap;
using MELMELIA.AppsCommon.PresentationLayer.Explorer;
using MELMELIA.AppsCommon.Settings;
using MELMELIA.AppsCommon.Update;
using MELMELIA.CustomerService;
using MELMELIA.DI;
using MELMELIA.FileDebug;
using MELMELIA.IO;
using MELMELIA.LayoutViewer.BusinessLayer.Settings;
using MELMELIA.ProjectClasses;
using MELMELIA.Sonar;
using MELMELIA.XJEase;
using MELMELIA.XmlApi;

namespace MELMELIA.AppsCommon
{
    public class AppsCommonModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // Register types that aren't tied to a specific project, as well as types that are designed to be switched between project/no project
            builder.RegisterAssembly(this);

            // Note that this registers an instance of BaseIoContext for each resolve, so the CurrentProjectDir (and settings files) effectively shouldn't follow into later projects.
            builder.Register<RootIoContext>(c => c.IsContainedInScope(LifetimeScope.Project) ? c.Resolve<IProjectState>().ProjectIo : BaseIoContext.Default)
                   .ExternallyOwned();

            // Modify two registrations made in register assembly above
            // We use ExternallyOwned() so that a shared Project object is created (a shared NetCollection object is created-on-demand in the Project),
            // which is better for allowing the Board Explorer view to be opened and shut against open applications that hold a project.
            // I don't think we use the Dispose method anywhere currently throughout MELMELIA - it could create a race condition exception if the project is thrown away in the midst of something that relies on the container!
            builder.Register(c => c.Resolve<IProjectState>().Preamble).ExternallyOwned();
            // Same source as the line above, but exposed as IProject so consumers of the interface
            // share the project's Preamble.
            builder.Register(c => c.Resolve<IProjectState>().Preamble).As<IProject>().ExternallyOwned();
            builder.Register(c => c.Resolve<IProjectState>().DeveloperProject).ExternallyOwned();

            // This one gets a registration shared throughout the whole lifetime scope (which closes in the application for shut/open project), which in terms of XJEEngine means shared betwen an open application and the Board Explorer view
            // XJEEngineRunTests doesn't use the DeviceCollection, so going between kICT and Board Explorer while it runs has no effect, and disposing of IProjectState (which disposes XJEEngine which calls into the NC Engine process) isn't an issue
            builder.Register(c => c.Resolve<IProjectState>().Engine).InstancePerMatchingLifetimeScope(LifetimeScope.Project).ExternallyOwned();
            // This must change instances when the Project assembly changes (see IProjectState.Project)
            builder.Register(c => c.Resolve<IProjectState>().Preamble.NCCircuit).ExternallyOwned();

            // Read from the current Preamble on each resolve, so a changed project gives new
            // instances.
            builder.Register(c => c.Resolve<IProjectState>().Preamble.Chain).As<IChainDescription>().ExternallyOwned();
            builder.Register(c => c.Resolve<IProjectState>().Preamble.BusIndex).As<IPinBusIndex>().ExternallyOwned();

            // If registration of an implementation already exists, use it.  Otherwise, fallback to a registration to the type registered when no project is loaded.
            builder.RegisterTypeWithNoProjectFallback<IDeviceFiltersController, DeviceFiltersController, NoProjectDeviceFiltersController>();
            builder.RegisterTypeWithNoProjectFallback<IFileWatcher, FileWatcher, NullFileWatcher>();
            builder.RegisterTypeWithNoProjectFallback<ITrstCompiler, TrstCompiler, NullTrstCompiler>();

            builder.RegisterTypeWithNoProjectFallback<ICircuitViewManager, CircuitViewManager, NullCircuitViewManager>();
            builder.RegisterTypeWithNoProjectFallback<IFullConnTestOutputViewManager, FullConnTestOutputViewManager, NullFullConnTestOutputViewManager>();

            builder.Register(c => c.Resolve<LayoutViewerSettingsFactory>().Get());

            builder.Register(c => c.Resolve<IAppsCommonSettings>().CommonEditorSettings);

            // Pins the constructor so Autofac does not choose another overload when more services
            // become resolvable.
            builder.RegisterType<ChainDescribedDeviceInfoCollection>()
                .UsingConstructor(typeof(ILibraryController), typeof(IChainDescription));
            // With a project, DeviceInfoCollection resolves to the chain-described variant;
            // otherwise to the plain type.
            builder.RegisterTypeWithNoProjectFallback<DeviceInfoCollection, ChainDescribedDeviceInfoCollection, DeviceInfoCollection>();

            // The message box types' registration attributes: a new picture for each box that shows one, one factory
            builder.RegisterType<PresentationLayer.MsgBox.Image>();
            builder.RegisterType<PresentationLayer.MsgBox.ImageMessageBoxFactory>().SingleInstance();

            LoadExplorer(builder);

            builder.RegisterModule(new CircuitViewModule());
        }

        void LoadExplorer(ContainerBuilder builder)
        {
            builder.Register(c => c.Resolve<IProjectState>().DeveloperProject).As<IJtagChainNameCollection>().ExternallyOwned();

            // Notifies when the IExplorerProvider, if created, is activated
            builder.RegisterNotifier<IExplorerProvider>().InstancePerMatchingLifetimeScope(LifetimeScope.App);

            builder.RegisterType<ExplorerProvider>()
                .AsSelf()
                .ApplyLifetime()
                .OnActivating(e => e.Context.Resolve<IActivationNotifier<IExplorerProvider>>().OnCreated(e.Instance));

            builder.RegisterTypeWithNoProjectFallback<IExplorerProvider, ExplorerProvider, NullExplorerProvider>();

            builder.RegisterModule<ExplorerComponentModule>();
        }
    }
}
