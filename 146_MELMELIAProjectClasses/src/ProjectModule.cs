/*
 * Autofac module whose Load passes itself to the RegisterAssembly extension from MELMELIA.DI.
 */
using Autofac;
using MELMELIA.DI;

namespace MELMELIA.ProjectClasses
{
    public class ProjectModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterAssembly(this);
        }
    }
}
