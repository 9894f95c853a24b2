/*
 * Registers with the container every concrete type in this assembly that carries a lifetime
 * attribute, leaving how each is registered to RegisterAndConfigureType.
 */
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

            // Abstract types are skipped because they cannot be instantiated.
            var types = new List<Type>( GetType().Assembly.GetTypes() )
                .Where(t => !t.IsAbstract && t.HasAttribute<LifetimeAttribute>());
            foreach (var t in types)
            {
                builder.RegisterAndConfigureType(t);
            }
        }
    }
}
