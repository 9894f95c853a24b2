/*
 * Expandable "References" section that initializes the selected component and returns the task
 * loading its references view. It completes at once when no component is selected.
 */
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects.Base;
using Melnotro.Edp.ComponentSearch.View.Properties;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects
{
    internal class ReferencesAspect : ExpandableAspectBase
    {
        public ReferencesAspect(ISelectedComponentsProvider provider) : base(provider)
        {
        }

        protected override Task UpdateInternalAsync()
        {
            if (SelectedComponent == null) return Task.FromResult(false);
            SelectedComponent.EnsureInitialized();
            return SelectedComponent.ReferencesView.LoadAsync();
        }

        public override string Header => "References";
    }
}
