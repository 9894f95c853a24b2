/*
 * A stackup technology UI component built on the shared UI component base. It hands container
 * registration to the Config helper and adds its own XAML resource dictionary after the base
 * resources. It creates view layout services from its component container, one for each document
 * view model passed in.
 */
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Components;
using Melnotro.LayerStackManager.UI.DefaultComponents.GenericStackupTechnology.Configuration;
using Melnotro.LayerStackManager.UI.Parts;
using Melnotro.LayerStackManager.UI.Services;
using Melnotro.LayerStackManager.UI.ViewModels;
using System;
using System.Collections.Generic;

namespace Melnotro.LayerStackManager.UI.DefaultComponents.GenericStackupTechnology
{
    public class GenericStackupTechnologyUIComponent : UIComponentBase<IStackupTechnologyUIComponent>, IStackupTechnologyUIComponent
    {
        public GenericStackupTechnologyUIComponent(IComponent owner, IDIContainer parentContainer, IEnumerable<IComponent> dependencies)
            : base(owner, parentContainer, dependencies)
        {
            // The base constructor has already stored the owner, parent container and dependencies
            // before this initialization runs.
            InitializeComponent();
        }

        protected override void SetupComponentContainer()
        {
            Config.SetupComponentContainer(this, ComponentContainer);
        }

        protected override void SetupComponentResources()
        {
            // Base resources are registered first, and this component's dictionary is added after
            // them.
            base.SetupComponentResources();

            AddComponentResource(new Uri("pack://application:,,,/Melnotro.LayerStackManager.UI;component/DefaultComponents/GenericStackupTechnology/Resources/Resources.xaml"));
        }

        public IViewLayoutService CreateViewLayoutService(IDocumentViewModel documentViewModel)
        {
            // The override binds by constructor parameter name, so the resolved service's
            // constructor parameter must be named documentViewModel; each call passes in the given
            // view model.
            return ComponentContainer.Resolve<IViewLayoutService>(new CtorParameterOverride("documentViewModel", documentViewModel));
        }

        public ILayerBrushResourceKeyProvider GetLayerBrushResourceKeyProvider()
        {
            return null;
        }
    }
}
