using Autofac;
using MELMELIA.DI;

namespace MELMELIA.Controls.PinMapping
{
    /// <summary>
    /// DI Module for the Controls - PinMapping project
    /// </summary>
    public class PinmapControlsModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            // Registers this assembly's types with the container.
            builder.RegisterAssembly(this);
        }
    }
}
