/*
 * Holds the plug-in's dependency-injection container and the host COM object in static fields.
 * Container builds the container on first use and opens a chain of tagged lifetime scopes.
 * SetViewDrawComInterface must run before anything resolves IVdApp, because that registration
 * reads the static field at resolve time. DisposeContainer ends the scope, then releases the COM
 * object, and clears both fields so the next load starts afresh.
 */
using Autofac;
using System.Runtime.InteropServices;
using MELMELIA.Controls;
using MELMELIA.DI;
using MELMELIA.DesignerPlugins.Common;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DesignerPlugins.DxDesigner.PresentationLayer;
using MELMELIA.ProjectClasses;

namespace MELMELIA.DesignerPlugins.DxDesigner
{
    static class DxDesignerApp
    {
        #region Private data

        private static ViewDraw.IVdApp m_viewDrawApp;
        private static ILifetimeScope m_mainFormScope;

        #endregion

        #region Public properties

        public static ILifetimeScope Container
        {
            get
            {
                // Built once and kept until DisposeContainer clears the field.
                if (m_mainFormScope == null)
                {
                    IContainer container = CreateContainer();
                    // The scopes the plug-in's components are registered in, outermost first: the design session, the
                    // plug-in, the main form's services and the application (the assistant's project scope opens inside it).
                    m_mainFormScope = container.BeginLifetimeScope(LifetimeScope.SessionLifetime).BeginLifetimeScope(LifetimeScope.Plugin)
                        .BeginLifetimeScope(LifetimeScope.MainForm).BeginLifetimeScope(LifetimeScope.Application);
                }
                return m_mainFormScope;
            }
        }

        #endregion

        #region Public methods

        public static void SetViewDrawComInterface(ViewDraw.IVdApp viewDrawApp)
        {
            m_viewDrawApp = viewDrawApp;
        }

        public static void DisposeContainer()
        {
            if (m_mainFormScope != null)
            {
                // Disposed before the COM object is released below.
                m_mainFormScope.Dispose();
                m_mainFormScope = null;
            }
            if (m_viewDrawApp != null)
            {
                // FinalReleaseComObject sets the runtime wrapper's reference count to zero. The
                // field is cleared so the released object is not used again.
                Marshal.FinalReleaseComObject(m_viewDrawApp);
                m_viewDrawApp = null;
            }
        }

        #endregion

        #region Private methods

        private static IContainer CreateContainer()
        {
            ContainerBuilder container = new ContainerBuilder();
            container.RegisterConcreteTypeSource();
            // In Autofac the last registration of a service becomes its default. DxDesignerModule
            // is registered after the shared modules, so its registrations take precedence
            // wherever both register the same service.
            container.RegisterModule(new DI.CommonModule());
            container.RegisterModule(new ProjectModule());
            container.RegisterModule(new Controls.ControlsModule(MELMELIA.Settings.FolderId.Launcher));

            container.RegisterModule(new AppsCommon.AppsCommonModule());
            container.RegisterModule(new DeveloperCommon.DeveloperCommonModule());
            container.RegisterModule(new Common.DesignerPluginsCommonModule());
            container.RegisterModule(new DxDesignerModule());
            // The lambda reads m_viewDrawApp on first resolve and SingleInstance keeps that
            // object. ExternallyOwned stops the container from disposing it, because
            // DisposeContainer releases it instead.
            container.Register(_ => m_viewDrawApp).As<ViewDraw.IVdApp>().SingleInstance().ExternallyOwned();
            return container.Build();
        }

        #endregion
    }
}
