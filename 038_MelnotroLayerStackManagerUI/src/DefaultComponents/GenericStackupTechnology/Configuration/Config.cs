/*
 * Registers two services in the component's DI container: IViewModelFactory as ViewModelFactory
 * under LifetimePolicy.Singletone, and IViewLayoutService as GenericViewLayoutProvider under
 * LifetimePolicy.Transient.
 */
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.Abstractions;


namespace Melnotro.LayerStackManager.UI.DefaultComponents.GenericStackupTechnology.Configuration
{
    internal static class Config
    {
        public static void SetupComponentContainer(GenericStackupTechnologyUIComponent component, IDIContainer container)
        {
            container.Configure(config =>
            {
                config.RegisterType<IViewModelFactory, ViewModelFactory>(LifetimePolicy.Singletone);
                // Because the provider is Transient, each resolution builds a new one with its own
                // messenger and document view model.
                config.RegisterType<IViewLayoutService, GenericViewLayoutProvider>(LifetimePolicy.Transient);
            });
        }
    }
}
