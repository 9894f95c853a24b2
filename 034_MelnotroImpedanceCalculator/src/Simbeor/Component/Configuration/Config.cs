/*
 * Registers the Simbeor-based calculators in the dependency-injection container, binding
 * IImpedanceCalculator and IAdvancedImpedanceCalculator each to one shared instance.
 */
using Melnotro.Infrastructure.Composition;

namespace Melnotro.ImpedanceCalculator.Simbeor.Component.Configuration
{
    static class Config
    {
        //=================================================================================
        public static void SetupComponentContainer(IDIContainer container)
        {
            container.Configure(config =>
            {
                // Both registrations override the constructor argument
                // enableTLStructureSimplification with true, so every instance resolved through
                // these interfaces is built with that flag on.
                config.RegisterType<IImpedanceCalculator, SimbeorImpedanceCalculator>(lifetimePolicy: LifetimePolicy.Singleton, overrides: new CtorParameterOverride("enableTLStructureSimplification", true));
                config.RegisterType<IAdvancedImpedanceCalculator, SimbeorSDKImpedanceCalculator>(lifetimePolicy: LifetimePolicy.Singleton, overrides: new CtorParameterOverride("enableTLStructureSimplification", true));
            });
        }
    }
}
