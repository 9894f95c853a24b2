/*
 * Expandable "Where Used" section that initializes the selected component and starts its
 * where-used view without waiting. The returned task is therefore already complete, and nothing
 * starts when no component is selected.
 */
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects.Base;
using Melnotro.Edp.ComponentSearch.View.Properties;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects
{
    public class WhereUsedAspect : ExpandableAspectBase
    {
        public WhereUsedAspect(ISelectedComponentsProvider provider) : base(provider)
        {
        }

        public override string Header => "Where Used";

        protected override Task UpdateInternalAsync()
        {
            if (SelectedComponent != null)
            {
                SelectedComponent.EnsureInitialized();
                SelectedComponent.WhereUsedView.Start();
            }
            return Task.FromResult(true);
        }
    }
}
