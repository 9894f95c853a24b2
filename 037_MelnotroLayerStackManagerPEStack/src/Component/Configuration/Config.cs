/*
 * Registers PEViewLayoutProvider as the IViewLayoutService implementation in the component's own
 * container, so resolving that interface there yields the PE layout provider.
 */
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.PEStackup.UI.Services;

namespace Melnotro.LayerStackManager.PEStackup.UI.Component.Configuration
{
    internal static class Config
    {
        public static void SetupComponentContainer(PEStackupTechnologyUIComponent component, IDIContainer container)
        {
            container.Configure(config =>
            {
                config.RegisterType<IViewLayoutService, PEViewLayoutProvider>();
            });
        }
    }
}
