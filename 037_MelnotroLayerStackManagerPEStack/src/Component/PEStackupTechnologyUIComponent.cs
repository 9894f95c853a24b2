/*
 * A UI component for the PE stackup technology. It fills its container through Config and adds its
 * own XAML resource dictionary after the base resources. For each document it builds a view layout
 * service by resolving IViewLayoutService, passing the document view model in as a constructor
 * argument.
 */
using System;
using System.Collections.Generic;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Components;
using Melnotro.LayerStackManager.PEStackup.UI.Component.Configuration;
using Melnotro.LayerStackManager.UI.Parts;
using Melnotro.LayerStackManager.UI.Services;
using Melnotro.LayerStackManager.UI.ViewModels;

namespace Melnotro.LayerStackManager.PEStackup.UI.Component
{
    public class PEStackupTechnologyUIComponent
        : UIComponentBase<IStackupTechnologyUIComponent>,
          IStackupTechnologyUIComponent
    {
        public PEStackupTechnologyUIComponent(IComponent owner, IDIContainer parentContainer, IEnumerable<IComponent> dependencies)
            : base(owner, parentContainer, dependencies)
        {
            InitializeComponent();
        }

        protected override void SetupComponentContainer()
        {
            Config.SetupComponentContainer(this, ComponentContainer);
        }

        protected override void SetupComponentResources()
        {
            base.SetupComponentResources();
            AddComponentResource(new Uri("pack://application:,,,/Melnotro.LayerStackManager.PEStackup.UI;component/Resources/Resources.xaml"));
        }

        public IViewLayoutService CreateViewLayoutService(IDocumentViewModel documentViewModel)
        {
            // The override is matched by parameter name, so it must stay in step with the
            // documentViewModel parameter of PEViewLayoutProvider's constructor.
            return ComponentContainer.Resolve<IViewLayoutService>(
                new CtorParameterOverride("documentViewModel", documentViewModel));
        }

        /// <summary>
        /// No layer brush key provider is supplied, so callers always receive null.
        /// </summary>
        public ILayerBrushResourceKeyProvider? GetLayerBrushResourceKeyProvider() => null;
    }
}
