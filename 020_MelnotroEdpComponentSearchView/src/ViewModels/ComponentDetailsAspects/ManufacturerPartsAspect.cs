/*
 * Expandable "Part Choices" section that initializes the selected component and returns the task
 * loading its manufacturer parts view. Without a selection it completes immediately and loads
 * nothing.
 */
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects.Base;
using Melnotro.Edp.ComponentSearch.View.Properties;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects
{
    internal class ManufacturerPartsAspect : ExpandableAspectBase
    {
        public ManufacturerPartsAspect(ISelectedComponentsProvider provider) : base(provider)
        {
        }

        public override string Header => "Part Choices";

        protected override Task UpdateInternalAsync()
        {
            if (SelectedComponent == null) return Task.FromResult(false);
            SelectedComponent.EnsureInitialized();

            return SelectedComponent.ManufacturerPartsView.LoadAsync();
        }
    }
}
