/*
 * Loads the summary for the selected component. It ensures the component is initialized and starts
 * the photo, lifecycle status and revision loaders without waiting for them. It then awaits the
 * supply summary and afterwards refreshes whether the open-datasheet command can run. Nothing
 * happens when no component is selected.
 */
using System;
using System.Threading.Tasks;
using Melnotro.Edp.Search.Common.View.ViewModels;
using Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects.Base;
using Melnotro.Edp.ComponentSearch.View.Properties;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels.ComponentDetailsAspects
{
    internal class BriefAspect : AspectBase
    {
        public BriefAspect(
            ISelectedComponentsProvider provider,
            ModeSelectionViewModel mode) : base(provider, mode)
        {
        }

        protected override async Task UpdateInternalAsync()
        {
            if (SelectedComponent == null) return;
            SelectedComponent.EnsureInitialized();

            SelectedComponent.ComponentBrief.PhotoLoader.Start();
            SelectedComponent.ComponentBrief.LifecycleStatusLoader.Start();
            // The selected preview source may have no revision loader, in which case this step is
            // skipped.
            SelectedComponent.ComponentBrief.PreviewSourcesLoader.SelectedSource.RevisionInfoLoader?.Start();

            await SelectedComponent.ComponentBrief.SupplySummaryLoader.LoadAsync();

            // SelectedComponent may have been set to null by another update during the await,
            // which this null-conditional allows for.
            SelectedComponent?.ComponentBrief.OpenDatasheetCommand.RaiseCanExecuteChanged();
        }
    }
}
