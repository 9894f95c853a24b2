/*
 * Exposes the asynchronous place command supplied by the caller, which takes an optional placement
 * method, together with a fixed "Place" label for binding.
 */
using Melnotro.Controls.Wpf;
using Melnotro.Edp.ComponentSearch.View.Utils;
using Melnotro.Edp.Search.Common.View.ViewModels.Details;

namespace Melnotro.Edp.ComponentSearch.View.ViewModels
{
    public class ComponentAdditionalActionsViewModel : ActionsBaseViewModel
    {
        public AsyncCommand<PlacementInvokeMethod?> PlaceCommand { get; }
        public string CommandName { get { return "Place"; } }
        public ComponentAdditionalActionsViewModel(AsyncCommand<PlacementInvokeMethod?> placeCommand)
        {
            PlaceCommand = placeCommand;
        }
    }
}
