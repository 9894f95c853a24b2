/*
 * Adapts the container configuration interface onto SimpleInjectionContainer, so that each
 * registration becomes one stored object keyed by type.
 */
using Melnotro.Infrastructure.Composition;
using System;

namespace Melnotro.LayerStackManager.Module.PcbIntegration.Providers
{
    public class SimpleContainerConfiguration : IContainerConfiguration
    {
        private SimpleInjectionContainer container;

        public SimpleContainerConfiguration(SimpleInjectionContainer container)
        {
            this.container = container;
        }

        public IContainerConfiguration RegisterInstance(Type type, string name, object instance,
            LifetimePolicy lifetime = LifetimePolicy.PerContainer)
        {
            container.RegisterType(type, instance);

            return this;
        }

        public IContainerConfiguration RegisterType(Type typeFrom, Type typeTo, string name, LifetimePolicy lifetime, params CtorParameterOverride[] ctorParams)
        {
            // typeTo is instantiated here, once, through its parameterless constructor, and that
            // single object is stored, so every later resolve of typeFrom shares it.
            container.RegisterType(typeFrom, Activator.CreateInstance(typeTo));
            return this;
        }
    }
}
