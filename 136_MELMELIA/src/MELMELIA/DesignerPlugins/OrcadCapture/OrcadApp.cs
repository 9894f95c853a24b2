using Autofac;
using MELMELIA.DI;
using MELMELIA.ProjectClasses;
using MELMELIA.Controls;
using MELMELIA.AppsCommon;
using MELMELIA.DesignerPlugins.OrcadCapture.PresentationLayer;
using MELMELIA.DesignerPlugins.Common;
using MELMELIA.DeveloperCommon;
using MELMELIA.Settings;


namespace MELMELIA.DesignerPlugins.OrcadCapture {
	/// <summary>
	/// A facility for centralised access and management of common services
	/// </summary>
	internal static class OrcadApp {
		/// <summary>
		/// The scope of the main form
		/// </summary>
		private static ILifetimeScope m_mainFormScope;

		/// <summary>
		/// The container: the scopes the plug-in's components are registered in, outermost first (the design
		/// session, the plug-in, the application, the assistant's project and its main form).
		/// </summary>
		public static ILifetimeScope Container =>
			m_mainFormScope ?? (m_mainFormScope = CreateContainer ().BeginLifetimeScope (LifetimeScope.SessionLifetime)
				.BeginLifetimeScope (LifetimeScope.Plugin).BeginLifetimeScope (LifetimeScope.Application)
				.BeginLifetimeScope (LifetimeScope.Project).BeginLifetimeScope (LifetimeScope.MainForm));

		/// <summary>
		/// Disposing the scope releases every main-form instance; the next read of Container builds
		/// a fresh container.
		/// </summary>
		public static void Dispose () {
			m_mainFormScope?.Dispose ();
			m_mainFormScope = null;
		}

		/// <summary>
		/// Modules are registered in this order; a later registration of the same service overrides
		/// an earlier one.
		/// </summary>
		private static IContainer CreateContainer () {
			var builder = new ContainerBuilder ();
			builder.RegisterConcreteTypeSource ();
			builder.RegisterModule (new CommonModule ());
			builder.RegisterModule (new ProjectModule ());
			builder.RegisterModule (new ControlsModule (FolderId.Launcher));
			builder.RegisterModule (new AppsCommonModule ());
			builder.RegisterModule (new DeveloperCommonModule ());
			builder.RegisterModule (new DesignerPluginsCommonModule ());
			builder.RegisterModule (new OrcadCaptureModule ());

			return builder.Build ();
		}
	}
}
