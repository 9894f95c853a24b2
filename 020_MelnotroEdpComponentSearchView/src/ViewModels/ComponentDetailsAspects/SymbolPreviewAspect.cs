/*
 * Expandable schematic preview section. It initializes the component the provider currently
 * reports and shows its symbol preview without checking whether the symbol is configured visible.
 * The returned task is already complete.
 */
using System.Threading.Tasks;
using Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects.Base;
using Melnotro.Edp.ComponentSearch.View.Properties;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects
{
    public sealed class SymbolPreviewAspect : ExpandableAspectBase
    {
        public SymbolPreviewAspect(ISelectedComponentsProvider provider) : base(provider)
        {
        }

        public override string Header => Resources.SchPreview;

        protected override Task UpdateInternalAsync()
        {
            var currentComponent = GetSelectedComponent();
            if (currentComponent != null)
            {
                currentComponent.EnsureInitialized();
                currentComponent.PreviewSource.Symbol.Show();
            }
            return Task.FromResult(true);
        }

    }
}
