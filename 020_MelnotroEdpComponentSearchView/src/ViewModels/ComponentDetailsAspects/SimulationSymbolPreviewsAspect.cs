/*
 * Expandable "Symbol" section for simulation views. For the component the provider currently
 * reports, it initializes the component and shows the symbol preview only when that preview is
 * configured visible. The returned task is already complete.
 */
using System.Threading.Tasks;
using Melnotro.Controls.Wpf;
using Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews;
using Melnotro.Edp.Search.Common.X2.SimModelSupport;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects.Base;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects
{
    internal class SimulationSymbolPreviewsAspect : ExpandableAspectBase
    {
        public override string Header => "Symbol";

        public SimulationSymbolPreviewsAspect(ISelectedComponentsProvider provider) : base(provider)
        {

        }

        protected override Task UpdateInternalAsync()
        {
            var currentComponent = GetSelectedComponent();

            if(currentComponent != null)
            {
                currentComponent.EnsureInitialized();

                if(currentComponent.PreviewSource.Symbol.IsConfiguredVisible)
                    currentComponent.PreviewSource.Symbol.Show();
            }

            return Task.FromResult(true);
        }
    }
}
