using Autofac;
using MELMELIA.DI;

namespace MELMELIA.DeveloperCommon
{
    /// <summary>
    /// Registers the developer common types of this assembly that carry a lifetime attribute.
    /// </summary>
    public class DeveloperCommonModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterAssembly(this);
            // The XJEase library database (159), which the library controller opens.
            builder.RegisterType<MELMELIA.Library.XJEaseLibraryFactory>().As<MELMELIA.Library.IXJEaseLibraryFactory>().SingleInstance();
            // The library definitions query the open project (its BOM, devices and device filters): their lifetime names the
            // application's scope as the least, and one resolved in a project scope, which is deeper, is that project's.
            builder.RegisterType<BusinessLayer.Controllers.DefinitionFromLibraryController>().AsSelf().AsImplementedInterfaces()
                .InstancePerMatchingLifetimeScope(LifetimeScope.Project, LifetimeScope.Application);
        }
    }
}
