/*
 * Expandable PCB preview section. It asks the provider for the current component instead of using
 * SelectedComponent, initializes that component and shows its footprint preview. The returned task
 * is always already complete.
 */
using System.Threading.Tasks;
using Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects.Base;
using Melnotro.Edp.ComponentSearch.View.Properties;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects
{
    public sealed class FootprintsPreviewAspect : ExpandableAspectBase
    {
        public FootprintsPreviewAspect(ISelectedComponentsProvider provider) : base(provider)
        {
        }

        public override string Header => Resources.PcbPreview;

        protected override Task UpdateInternalAsync()
        {
            // A fresh provider call, so the result can differ from SelectedComponent if the
            // selection changed after UpdateSelection ran.
            var currentComponent = GetSelectedComponent();
            if (currentComponent != null)
            {
                currentComponent.EnsureInitialized();
                currentComponent.PreviewSource.Footprints.Show();
            }
            return Task.FromResult(true);
        }
    }
}
