/*
 * Autofac module that registers this assembly's types by passing itself to the RegisterAssembly
 * extension.
 */
using Autofac;
using Autofac.Builder;
using Autofac.Core;
using MELMELIA.DI;

namespace MELMELIA.DesignerPlugins.DxDesigner
{
    class DxDesignerModule : Module
    {
        #region Autofac Module overrides

        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterAssembly(this);
        }

        #endregion
    }
}
