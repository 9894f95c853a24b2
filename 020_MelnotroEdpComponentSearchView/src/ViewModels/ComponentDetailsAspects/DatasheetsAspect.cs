/*
 * Expandable "Datasheets" section that ensures the selected component is initialized and returns
 * the task loading its datasheets view. With no selection it completes at once.
 */
using System.Threading.Tasks;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects.Base;
using Melnotro.Edp.ComponentSearch.View.Properties;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects
{
    internal class DatasheetsAspect : ExpandableAspectBase
    {
        public DatasheetsAspect(ISelectedComponentsProvider provider) : base(provider)
        {
        }

        public override string Header => "Datasheets";

        protected override Task UpdateInternalAsync()
        {
            if (SelectedComponent == null) return Task.FromResult(false);
            SelectedComponent.EnsureInitialized();

            return SelectedComponent.DatasheetsView.LoadAsync();
        }
    }
}
