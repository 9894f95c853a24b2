using System;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Composition.Unity;
using Melnotro.Infrastructure.Interactivity;
using Melnotro.Infrastructure.Messaging;
using Melnotro.Infrastructure.Messaging.GalaSoft;
using Melnotro.LayerStackManager.Component;
using Melnotro.LayerStackManager.Component.Configuration;
using Melnotro.LayerStackManager.Components;

namespace Lsm.Tests
{
    /// <summary>
    /// Hosts the Layer Stack Manager as an application does: the installed components are found
    /// by their definitions and loaded by the component loader.
    /// </summary>
    internal sealed class LsmHost : IDisposable
    {
        private readonly UnityContainerAdapter container = new UnityContainerAdapter();
        private readonly ComponentLoader loader;

        public LsmHost(Action<IContainerConfiguration> hostServices = null)
        {
            var provider = new ComponentProvider();
            provider.AddFromAssembly(typeof(LayerStackManagerComponent).Assembly);
            provider.AddFromAssembly(typeof(Melnotro.LayerStackManager.StandardStackup.Component.StandardStackupTechnologyComponent).Assembly);
            provider.AddFromAssembly(typeof(Melnotro.LayerStackManager.PEStackup.Component.PEStackupTechnologyComponent).Assembly);
            loader = new ComponentLoader(provider, container);
            container.Configure(config =>
            {
                config.RegisterInstance<IComponentLoader>(loader);
                config.RegisterType<IMessenger, GalaSoftMessenger>(LifetimePolicy.Singleton);
                config.RegisterType<IInteractiveProcessFactory, InteractiveProcessFactory>(LifetimePolicy.Singleton);
                hostServices?.Invoke(config);
            });
            DataSerializerConfig.SetupSerializers(container);
            loader.RestoreDefaultComponentSet();
            Lsm = loader.GetComponent<ILayerStackManagerComponent>(new Guid(ComponentReferences.LsmComponentId));
        }

        public ILayerStackManagerComponent Lsm { get; }

        public void Dispose()
        {
            loader.Dispose();
            container.Dispose();
        }
    }
}
