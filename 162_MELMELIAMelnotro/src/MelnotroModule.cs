using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using MELMELIA.AppsCommon;
using MELMELIA.Melnotro.BusinessLayer;
using MELMELIA.Controls;
using MELMELIA.Controls.Controllers;
using MELMELIA.Common.Container;
using MELMELIA.Common.Reflection;
using MELMELIA.DI;
using MELMELIA.DesignerPlugins.Common.PresentationLayer;
using MELMELIA.Melnotro.BusinessLayer.Controllers;
using MELMELIA.Melnotro.PresentationLayer;

namespace MELMELIA.Melnotro
{
    /// <summary>
    ///     Autofac module that defines how to create Melnotro instances of the various classes defined
    ///     in the DeveloperCommon, Controls or AppsCommon assemblies.
    /// </summary>
    internal class MelnotroModule : Module
    {
        /// <summary>
        /// Register concrete types carrying LifetimeAttribute first, then the explicit
        /// registrations below.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // Register all the types with lifetime attributes:
            var types = new List<Type>(GetType().Assembly.GetTypes());
            // Abstract types are skipped because they cannot be instantiated. Any concrete type
            // with the attribute is picked up without being listed here.
            var componentTypes = types.Where(t => !t.IsAbstract && t.HasAttribute<LifetimeAttribute>());
            foreach (var type in componentTypes)
                builder.RegisterAndConfigureType(type);

            builder.RegisterType<ProjectScopeManager>().AsSelf().ApplyLifetime();
            builder.RegisterType<ProjectController>().AsSelf().ApplyLifetime();
            builder.RegisterType<CategorisationController>().AsSelf().As<MELMELIA.DesignerPlugins.Common.BusinessLayer.Controllers.ICategorisationController>().ApplyLifetime();
            builder.RegisterType<NotificationController>().AsSelf().ApplyLifetime();

            // IProjectState comes from the ProjectController of the same Project scope. Resolving
            // it outside a scope tagged Project fails.
            builder.Register<IProjectState>(c => c.Resolve<ProjectController>().ProjectState).InstancePerMatchingLifetimeScope(LifetimeScope.Project);

            // The application the opened projects' code runs for.
            builder.Register(c => MELMELIA.Common.AppId.MelnotroAssistant);

            builder.RegisterType<AddJtagDeviceDialog>().AsSelf();
            builder.Register<IFileDialogFactory>(c => new FileDialogFactory()).InstancePerMatchingLifetimeScope(LifetimeScope.Application);
            // The designer plug-ins' library settings: the default library path, which never changes, and no user libraries.
            builder.RegisterType<MELMELIA.DesignerPlugins.Common.BusinessLayer.LibrarySettings>().As<MELMELIA.DeveloperCommon.BusinessLayer.ILibrarySettings>()
                .InstancePerMatchingLifetimeScope(LifetimeScope.Application);

            builder.RegisterType<NonPersistentProjectSettings>().AsSelf().ApplyLifetime();
            // IProjectSettings resolves through the NonPersistentProjectSettings registration and
            // is shared once per Application scope.
            builder.Register<IProjectSettings>(c => c.Resolve<NonPersistentProjectSettings>()).InstancePerMatchingLifetimeScope(LifetimeScope.Application);
        }
    }
}
