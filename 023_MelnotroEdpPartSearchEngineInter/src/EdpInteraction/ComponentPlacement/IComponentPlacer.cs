/*
 * Contracts for placing components: IComponentPlacer checks per vault whether placement is
 * possible, then places a PlacementDescriptor or starts drag-drop from a request, both as Tasks.
 * IRevisionInfo exposes the last revision's details and the revision as a plain object.
 */
using System.Threading.Tasks;
using Melnotro.Edp.Interfaces.ComponentService.Data;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.ComponentPlacement
{
    public interface IComponentPlacer : IPartSearchService
    {
        bool IsPlacementPossible(string vaultGuid);
        Task PlaceAsync(PlacementDescriptor component);
        Task StartDragAndDropAsync(ComponentDragDropRequest request);
    }

    public interface IRevisionInfo
    {
        ComponentDetails LastRevisionDetails { get; }
        /// <summary>
        /// Item revision object.
        /// </summary>
        object LastRevision { get; }
    }
}
