/*
 * Builds the concrete symbol, footprint and simulation-model preview view models for the search
 * engine's preview requests. Each method passes the lazily loaded component details, the refresh
 * callback and the drag-and-drop command through unchanged. It narrows the two loosely typed
 * arguments by explicit cast, so an object of another type fails with an InvalidCastException at
 * creation time.
 */
using Melnotro.Edp.PartSearch.Engine.Interfaces.ModelPreviews;
using Melnotro.Edp.Search.Common.Interfaces.Gui;
using Melnotro.Edp.Search.Common.View.ViewModels.ModelPreviews;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction
{
    internal class PreviewViewModelManager : IPreviewViewModelManager
    {
        public IPreviewViewModel CreateSymbolPreviewViewModel(Melnotro.Common.Wpf.AsyncLazy<Melnotro.Edp.Search.Common.Interfaces.Dto.Component.ComponentDetails> getDetailsAsync, object parentViewModel, System.Action updatePreviews, System.Windows.Input.ICommand startDragDropCommand, object sharedAppearance)
        {
            // The boolean arguments are fixed here, so every symbol preview created through this
            // manager gets the same flag settings whatever the caller.
            return new SymbolPreviewViewModel(getDetailsAsync, true, false, (Melnotro.Edp.UI.Interfaces.ISelectedPinsHost)parentViewModel, updatePreviews, false, startDragDropCommand, (SharedAppearanceViewModel)sharedAppearance);
        }

        public IPreviewViewModel CreateFootprintsPreviewViewModel(Melnotro.Common.Wpf.AsyncLazy<Melnotro.Edp.Search.Common.Interfaces.Dto.Component.ComponentDetails> getDetailsAsync, object parentViewModel, System.Action updatePreviews, System.Windows.Input.ICommand startDragDropCommand, object sharedAppearance)
        {
            return new FootprintsPreviewViewModel(getDetailsAsync, true, false, (Melnotro.Edp.UI.Interfaces.ISelectedPinsHost)parentViewModel, updatePreviews, false, startDragDropCommand, (SharedAppearanceViewModel)sharedAppearance);
        }

        public IPreviewViewModel CreateSimulationPreviewViewModel(Melnotro.Common.Wpf.AsyncLazy<Melnotro.Edp.Search.Common.Interfaces.Dto.Component.ComponentDetails> getDetailsAsync, object parentViewModel, System.Action updatePreviews, System.Windows.Input.ICommand startDragDropCommand, object sharedAppearance)
        {
            // The simulation preview constructor takes one boolean fewer than the other two before
            // the drag-and-drop command.
            return new SimModelPreviewViewModel(getDetailsAsync, true, false, (Melnotro.Edp.UI.Interfaces.ISelectedPinsHost)parentViewModel, updatePreviews, startDragDropCommand, (SharedAppearanceViewModel)sharedAppearance);
        }
    }
}
