using Autofac;
using Autofac.Builder;
using Autofac.Core;
using MELMELIA.DI;

namespace MELMELIA.DesignerPlugins.DxDesigner
{
    class DxDesignerModule : Module
    {
        #region Autofac Module overrides

        /// <summary>
        /// Hands this assembly to RegisterAssembly so its types join the container alongside the
        /// other modules.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);
            builder.RegisterAssembly(this);
            // The project scopes open inside the application's scope, where the project controller that opens them lives.
            builder.RegisterType<MELMELIA.DesignerPlugins.Common.BusinessLayer.ProjectScopeManager>().AsSelf()
                .InstancePerMatchingLifetimeScope(LifetimeScope.Application);
        }

        #endregion
    }
}
