using Autofac;
using MELMELIA.DI;


namespace MELMELIA.DesignerPlugins.OrcadCapture {
	class OrcadCaptureModule : Module {
		protected override void Load (ContainerBuilder builder) {
			base.Load (builder);
			// Registers this assembly's types, including AssistantForm, with the container.
			builder.RegisterAssembly (this);
			// The assistant's project: its board scopes are project scopes (NcBoardLifetime is Project), so they open
			// in the application's scope, beside the assistant's own (OrcadApp.Container); their state is the project
			// that the assistant's project controller opened, and their importer the one it read the design with.
			builder.RegisterType<Common.BusinessLayer.ProjectScopeManager> ().AsSelf ().InstancePerMatchingLifetimeScope (LifetimeScope.Application);
			builder.Register (c => OrcadApp.Container.Resolve<Common.BusinessLayer.Controllers.IProjectController> ().ProjectState);
			builder.Register (c => (BusinessLayer.OrcadCaptureImporter) OrcadApp.Container.Resolve<BusinessLayer.IOrcadCaptureImporter> ());
		}
	}
}
