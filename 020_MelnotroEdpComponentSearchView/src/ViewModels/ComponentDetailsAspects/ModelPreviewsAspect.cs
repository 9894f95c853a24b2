/*
 * Expandable "Models" section for the component the provider currently reports. It initializes the
 * component and shows the symbol and footprint previews, each only when it is configured visible.
 * It then starts loading the other models. The returned task is already complete, so callers do
 * not wait for any preview.
 */
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects.Base;
using Melnotro.Edp.ComponentSearch.View.Properties;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects
{
    internal class ModelPreviewsAspect : ExpandableAspectBase
    {
        public ModelPreviewsAspect(ISelectedComponentsProvider provider) : base(provider)
        {
        }

        public override string Header => "Models";
        protected override Task UpdateInternalAsync()
        {
            var currentComponent = GetSelectedComponent();
            if (currentComponent != null)
            {
                currentComponent.EnsureInitialized();

                if (currentComponent.PreviewSource.Symbol.IsConfiguredVisible)
                    currentComponent.PreviewSource.Symbol.Show();

                if (currentComponent.PreviewSource.Footprints.IsConfiguredVisible)
                    currentComponent.PreviewSource.Footprints.Show();

                // Other models are started whatever the visibility settings of the symbol and
                // footprint previews.
                currentComponent.PreviewSource.OtherModels.Start();
            }
            return Task.FromResult(true);
        }
    }
}
