/*
 * UI-side component of the layer stack manager. It takes the core ILayerStackManagerComponent from
 * its dependencies and registers its services into its own container through Config. It merges its
 * XAML resources as a shared dictionary followed by one for the host's current theme. Callers
 * obtain the layer brush resource key provider from that container.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Services;
using Melnotro.Infrastructure.Wpf.Components;
using Melnotro.LayerStackManager.Component;
using Melnotro.LayerStackManager.UI.Component.Configuration;
using Melnotro.LayerStackManager.UI.Services;

namespace Melnotro.LayerStackManager.UI.Component
{
    /// <inheritdoc cref="ILayerStackManagerUIComponent"/>>
    public class LayerStackManagerUIComponent : UIComponentBase<ILayerStackManagerUIComponent>, ILayerStackManagerUIComponent
    {
        public LayerStackManagerUIComponent(IComponent owner,
            IDIContainer parentContainer,
            IEnumerable<IComponent> dependencies)
            : base(owner, parentContainer, dependencies)
        {
            // First throws InvalidOperationException when no dependency implements
            // ILayerStackManagerComponent, so the component cannot be built without one.
            LayerStackManagerComponent = dependencies.OfType<ILayerStackManagerComponent>().First();

            InitializeComponent();
        }

        /// <inheritdoc cref="UIComponentBase.ComponentContainer"/>
        internal new IDIContainer ComponentContainer => base.ComponentContainer;

        /// <inheritdoc cref="UIComponentBase.SetupComponentContainer"/>
        protected override void SetupComponentContainer()
        {
            Config.SetupComponentContainer(this, ComponentContainer);
        }

        protected override void SetupComponentResources()
        {
            base.SetupComponentResources();

            // The shared dictionary is added before the theme dictionary, so theme entries come
            // after it in the order of addition.
            AddComponentResource(new Uri("pack://application:,,,/Melnotro.LayerStackManager.UI;component/Resources/Resources.xaml"));

            SetupComponentThemeResources(UIHostingProvider.ThemeName);
        }

        private void SetupComponentThemeResources(string themeName)
        {
            // themeName becomes a folder name in the pack URI. A theme named Dark loads
            // Themes/Dark/Theme.xaml from this assembly.
            AddComponentResource(new Uri($"pack://application:,,,/Melnotro.LayerStackManager.UI;component/Themes/{themeName}/Theme.xaml"));
        }

        #region ILayerStackManagerUIComponent implementation

        public ILayerStackManagerComponent LayerStackManagerComponent { get; }

        public ILayerBrushResourceKeyProvider GetLayerBrushResourceKeyProvider()
        {
            // Config registers the provider with LifetimePolicy.Singleton, so repeated calls
            // resolve the same instance.
            return ComponentContainer.Resolve<ILayerBrushResourceKeyProvider>();
        }

        #endregion //ILayerStackManagerUIComponent implementation
    }
}
