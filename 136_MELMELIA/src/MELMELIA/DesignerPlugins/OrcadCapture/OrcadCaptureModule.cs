using Autofac;
using MELMELIA.DI;


namespace MELMELIA.DesignerPlugins.OrcadCapture {
	class OrcadCaptureModule : Module {
		protected override void Load (ContainerBuilder builder) {
			base.Load (builder);
			// Registers this assembly's types, including AssistantForm, with the container.
			builder.RegisterAssembly (this);
			// The assistant's project: its board scopes are project scopes (NcBoardLifetime is Project), which open in
			// the application's scope (065), beside the assistant's own (OrcadApp.Container); their state is the project
			// that the assistant's project controller opened, and their importer the one it read the design with.
			builder.Register (c => OrcadApp.Container.Resolve<Common.BusinessLayer.Controllers.IProjectController> ().ProjectState);
			builder.Register (c => (BusinessLayer.OrcadCaptureImporter) OrcadApp.Container.Resolve<BusinessLayer.IOrcadCaptureImporter> ());
		}
	}
}
