using System.Threading.Tasks;
using Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.ComponentPlacement;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction
{
    /// <summary>
    /// Places a vault component (with its chosen footprint) into the schematic or board being
    /// edited, through the host's integrated library.
    /// </summary>
    internal class ComponentPlacer : IComponentPlacer
    {
        public bool IsServiceAvailable() => DXP.GlobalVars.Client != null;

        /// <summary>
        /// Only into a schematic or a board, and only from a vault the host is connected to.
        /// </summary>
        public bool IsPlacementPossible(string vaultGuid)
        {
            var kind = DXP.GlobalVars.Client?.GetCurrentView()?.GetOwnerDocument()?.GetKind();
            return (kind == "SCH" || kind == "PCB") && DxpWrapper.CheckVaultAvailability(vaultGuid);
        }

        public Task PlaceAsync(PlacementDescriptor component)
        {
            if (component == null || !IsPlacementPossible(component.VaultGuid))
            {
                return Task.FromResult(false);
            }

            DXP.GlobalVars.Client.StartServer("LibraryInterface");
            var parameters = GetPlacementParameters(component);
            DXP.Utils.MessageRouterSendCommandToModule("IntegratedLibrary:PlaceComponent", ref parameters, DXP.GlobalVars.Client.GetCurrentView());
            return Task.FromResult(true);
        }

        /// <summary>
        /// Dragging places the same way once the drop lands in a document.
        /// </summary>
        public Task StartDragAndDropAsync(ComponentDragDropRequest request)
        {
            return PlaceAsync(request?.Component);
        }

        private static string GetPlacementParameters(PlacementDescriptor component)
        {
            var parameters = "VaultGUID=" + component.VaultGuid + "|RevisionGUID=" + component.Guid;
            return string.IsNullOrEmpty(component.SelectedFootprintGuid) ? parameters : parameters + "|FootprintGUID=" + component.SelectedFootprintGuid;
        }
    }
}
