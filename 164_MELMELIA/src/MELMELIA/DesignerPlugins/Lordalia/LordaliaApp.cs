using Autofac;
using MELMELIA.AppsCommon;
using MELMELIA.Controls;
using MELMELIA.DesignerPlugins.Common;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DeveloperCommon;
using MELMELIA.DI;
using MELMELIA.ProjectClasses;
using MELMELIA.Reflection;
using Lordalia.DE;

namespace MELMELIA.DesignerPlugins.Lordalia
{
    /// <summary>
    /// Static class that singleton instance of the app.
    /// Note underlying COM object interface does not allow multiple instances.
    /// </summary>
    internal static class LordaliaApp
    {
        /// <summary>
        /// Built lazily on first access and kept until DisposeContainer; one scope serves the whole
        /// assistant session.
        /// </summary>
        private static ILifetimeScope m_mainFormScope;
        private static IZDG_DEApplication m_zdgApp;

        public static ILifetimeScope Container
        {
            get
            {
                // The scope tag matches the lifetime attribute on the business classes, so their
                // global instances live in this scope.
                // The scopes the plug-in's components are registered in, outermost first: the design session, the
                // plug-in, the editor integration and the application (the assistant's project scopes open inside it).
                return m_mainFormScope ?? (m_mainFormScope = CreateContainer().BeginLifetimeScope(LifetimeScope.SessionLifetime)
                    .BeginLifetimeScope(LifetimeScope.Plugin).BeginLifetimeScope(LifetimeScope.SwIntegration)
                    .BeginLifetimeScope(LifetimeScope.Application));
            }
        }

        public static void SetDesignEditorComInterface(IZDG_DEApplication zdgApp)
        {
            m_zdgApp = zdgApp;
        }

        public static void DisposeContainer()
        {
            if (m_mainFormScope != null)
            {
                m_mainFormScope.Dispose();
                m_mainFormScope = null;
            }

            // Cleared so a stale interface cannot reach a container built later.
            m_zdgApp = null;
        }
        private static IContainer CreateContainer()
        {
            var builder = new ContainerBuilder();
            // Lets any concrete type, such as the assistant form, resolve without an explicit
            // registration.
            builder.RegisterSource(new Autofac.Features.ResolveAnything.AnyConcreteTypeNotAlreadyRegisteredSource());
            builder.RegisterModule(new CommonModule());
            builder.RegisterModule(new ProjectModule());
            builder.RegisterModule(new ControlsModule(MELMELIA.Settings.FolderId.Launcher));
            builder.RegisterModule(new AppsCommonModule());
            builder.RegisterModule(new DeveloperCommonModule());
            builder.RegisterModule(new DesignerPluginsCommonModule());
            builder.RegisterModule(new LordaliaModule());
            // The lambda reads the field when first resolved, so SetDesignEditorComInterface must
            // run before then; externally owned keeps the container from disposing it.
            builder.Register(_ => m_zdgApp).As<IZDG_DEApplication>().SingleInstance().ExternallyOwned();
            return builder.Build();
        }
    }
}
