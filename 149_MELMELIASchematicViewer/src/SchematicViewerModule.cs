/*
 * Autofac module that registers this assembly, then SchematicDisplayController for
 * ISchematicDisplayController, with NullSchematicDisplayController passed to the no-project
 * fallback helper.
 */
using Autofac;
using MELMELIA.DI;
using MELMELIA.SchematicViewer.BusinessLayer;

namespace MELMELIA.SchematicViewer
{
    public class SchematicViewerModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            builder.RegisterAssembly(this);
            builder.RegisterTypeWithNoProjectFallback<ISchematicDisplayController, SchematicDisplayController,
                NullSchematicDisplayController>();
        }
    }
}
