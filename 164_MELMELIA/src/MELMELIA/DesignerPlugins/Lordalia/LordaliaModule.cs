using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using MELMELIA.DesignerPlugins.Common.BusinessLayer;
using MELMELIA.DI;
using MELMELIA.Reflection;

namespace MELMELIA.DesignerPlugins.Lordalia
{
    class LordaliaModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // Registers every concrete type in this assembly marked with a lifetime attribute;
            // abstract types are skipped because they cannot be built.
            var types = new List<Type>( GetType().Assembly.GetTypes() )
                .Where(t => !t.IsAbstract && t.HasAttribute<LifetimeAttribute>());
            foreach (var t in types)
            {
                builder.RegisterAndConfigureType(t);
            }
            // The project scopes open inside the application's scope, where the project controller that opens them lives.
            builder.RegisterType<MELMELIA.DesignerPlugins.Common.BusinessLayer.ProjectScopeManager>().AsSelf()
                .InstancePerMatchingLifetimeScope(LifetimeScope.Application);
        }
    }
}
