using Autofac;
using MELMELIA.DI;


namespace MELMELIA.DesignerPlugins.OrcadCapture {
	class OrcadCaptureModule : Module {
		protected override void Load (ContainerBuilder builder) {
			base.Load (builder);
			// Registers this assembly's types, including AssistantForm, with the container.
			builder.RegisterAssembly (this);
			// The assistant's project: its board scopes open inside the Project scope (whose importer, messages and
			// controller they use), and its state is the project controller's open project.
			builder.RegisterType<Common.BusinessLayer.ProjectScopeManager> ().AsSelf ().InstancePerMatchingLifetimeScope (LifetimeScope.Project);
			builder.Register (c => c.Resolve<Common.BusinessLayer.Controllers.IProjectController> ().ProjectState);
		}
	}
}
