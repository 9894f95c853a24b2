/*
 * Factories for the symbol, footprints and simulation preview view models of a component. All
 * three take the same inputs: an AsyncLazy that yields ComponentDetails when awaited, the parent
 * view model, a callback that refreshes previews, a command that starts drag-drop from the
 * preview, and a shared appearance object passed untyped.
 */
using System.Windows.Input;
using Melnotro.Common.Wpf;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component;
using Melnotro.Edp.Search.Common.Interfaces.Gui;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces.ModelPreviews
{
    public interface IPreviewViewModelManager
    {
        IPreviewViewModel CreateSymbolPreviewViewModel(
            AsyncLazy<ComponentDetails> getDetailsAsync,
            object parentViewModel,
            System.Action updatePreviews,
            ICommand startDragDropCommand,
            object sharedAppearance);
        IPreviewViewModel CreateFootprintsPreviewViewModel(
            AsyncLazy<ComponentDetails> getDetailsAsync,
            object parentViewModel,
            System.Action updatePreviews,
            ICommand startDragDropCommand,
            object sharedAppearance);
        IPreviewViewModel CreateSimulationPreviewViewModel(
            AsyncLazy<ComponentDetails> getDetailsAsync,
            object parentViewModel,
            System.Action updatePreviews,
            ICommand startDragDropCommand,
            object sharedAppearance);
    }
}
