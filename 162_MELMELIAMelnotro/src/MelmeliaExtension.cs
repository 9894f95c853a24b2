/*
 * Holds process-wide setup for the extension: it runs the shared system initialisation once and
 * lazily builds a single Autofac container. The container's lifetime scope is cached in a static
 * field and reused for every Resolve call.
 */
using System.Windows.Forms;
using Autofac;
using MELMELIA.Melnotro.BusinessLayer;
using MELMELIA.Common;
using MELMELIA.Common.Container;
using MELMELIA.DI;

namespace MELMELIA.Melnotro
{
    internal static class MelmeliaExtension
    {
        public static void Initialise()
        {
            // SystemInit runs only when the system reports that it is not yet initialised, so
            // repeated module construction does not initialise it again.
            if(!Melmelia.SystemInitialised)
            {
                Melmelia.SystemInit();
                return;
            } 
        }

        public static ILifetimeScope Container
        {
            get
            {
                if (m_mainFormScope == null)
                {
                    // The first access builds the container and opens a scope tagged
                    // LifetimeScope.Singleton, and later accesses return the same scope.
                    m_mainFormScope = CreateContainer().BeginLifetimeScope(LifetimeScope.Singleton);
                }
                return m_mainFormScope;
            }
        }

        private static IContainer CreateContainer()
        {
            var builder = new ContainerBuilder();
            // Lets any concrete type that is not explicitly registered still be resolved.
            builder.RegisterSource(new Autofac.Features.ResolveAnything.AnyConcreteTypeNotAlreadyRegisteredSource());

            // Modules are applied in this order, and in Autofac a later registration of the same
            // service becomes its default.
            builder.RegisterModule<CommonModule>();
            builder.RegisterModule(new MELMELIA.ProjectClasses.ProjectModule());
            builder.RegisterModule(new MELMELIA.Controls.ControlsModule(MELMELIA.Settings.FolderId.Launcher));
            builder.RegisterModule(new MELMELIA.AppsCommon.AppsCommonModule());
            builder.RegisterModule(new MELMELIA.DeveloperCommon.DeveloperCommonModule());
            builder.RegisterModule<MelnotroModule>();

            return builder.Build();
        }

        private static ILifetimeScope m_mainFormScope;
    }
}
