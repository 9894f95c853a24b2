using Autofac;
using MELMELIA.DI;


namespace MELMELIA.DesignerPlugins.OrcadCapture {
	class OrcadCaptureModule : Module {
		protected override void Load (ContainerBuilder builder) {
			base.Load (builder);
			// Registers this assembly's types, including AssistantForm, with the container.
			builder.RegisterAssembly (this);
		}
	}
}
