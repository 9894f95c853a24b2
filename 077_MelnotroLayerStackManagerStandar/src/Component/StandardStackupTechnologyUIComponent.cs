using System.Collections.Generic;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf;
using Melnotro.Infrastructure.Wpf.Components;
using Melnotro.LayerStackManager.StandardStackup.UI.Services;
using Melnotro.LayerStackManager.UI.Parts;
using Melnotro.LayerStackManager.UI.Services;
using Melnotro.LayerStackManager.UI.ViewModels;

namespace Melnotro.LayerStackManager.StandardStackup.UI.Component
{
    /// <summary>
    /// UI component of the standard (PCB) stack-up technology: one view layout service per
    /// document, laid out by <see cref="StandardViewLayoutProvider"/>. (Written after 037's
    /// printed-electronics counterpart; this assembly's own component is not in the code base.)
    /// </summary>
    public class StandardStackupTechnologyUIComponent : UIComponentBase<IStackupTechnologyUIComponent>, IStackupTechnologyUIComponent
    {
        public StandardStackupTechnologyUIComponent(IComponent owner, IDIContainer parentContainer, IEnumerable<IComponent> dependencies)
            : base(owner, parentContainer, dependencies)
        {
            InitializeComponent();
        }

        protected override void SetupComponentContainer()
        {
            ComponentContainer.Configure(config => config.RegisterType<IViewLayoutService, StandardViewLayoutProvider>());
        }

        public IViewLayoutService CreateViewLayoutService(IDocumentViewModel documentViewModel)
        {
            return ComponentContainer.Resolve<IViewLayoutService>(new CtorParameterOverride("documentViewModel", documentViewModel));
        }

        /// <summary>The standard technology keeps the default layer colours.</summary>
        public ILayerBrushResourceKeyProvider GetLayerBrushResourceKeyProvider() => null;
    }
}
