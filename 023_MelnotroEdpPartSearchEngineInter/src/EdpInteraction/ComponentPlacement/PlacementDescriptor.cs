using Melnotro.Edp.Search.Common.Interfaces;

namespace Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.ComponentPlacement
{
    public class PlacementDescriptor : ComponentDescriptor
    {
        /// <summary>
        /// Only the footprint just chosen, matching the rule on ComponentDragDropRequest.Component.
        /// </summary>
        public string SelectedFootprintGuid { get; set; }
        /// <summary>
        /// Revision information if new revision acquisition is performed, <c>null</c> otherwise.
        /// </summary>
        public IRevisionInfo LastRevisionInfo { get; set; }
    }
}
