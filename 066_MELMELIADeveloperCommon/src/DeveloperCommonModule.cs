using System;
using System.Collections.Generic;
using System.Linq;
using Autofac;
using MELMELIA.DI;
using MELMELIA.Reflection;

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

            var types = new List<Type>(GetType().Assembly.GetTypes())
                .Where(t => !t.IsAbstract && t.HasAttribute<LifetimeAttribute>());
            foreach (var t in types)
            {
                builder.RegisterAndConfigureType(t);
            }
        }
    }
}
