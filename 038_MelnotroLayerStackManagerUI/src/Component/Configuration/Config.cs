/*
 * Fills the component's own dependency-injection container. It registers
 * DefaultLayerBrushResourceKeyProvider as the implementation of ILayerBrushResourceKeyProvider
 * with a singleton lifetime.
 */
using Melnotro.Infrastructure.Composition;
using Melnotro.LayerStackManager.UI.Services;

namespace Melnotro.LayerStackManager.UI.Component.Configuration
{
    internal static class Config
    {
        public const string ComponentId = "LayerStackManagerUI";

        public static void SetupComponentContainer(LayerStackManagerUIComponent component, IDIContainer container)
        {
            container.Configure(config =>
            {
                config.RegisterType<ILayerBrushResourceKeyProvider, DefaultLayerBrushResourceKeyProvider>(LifetimePolicy.Singleton);
            });
        }
    }
}
