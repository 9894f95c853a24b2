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
        }
    }
}
