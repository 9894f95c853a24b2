namespace Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction.ComponentPlacement
{
    public class ComponentDragDropRequest : IDragDropRequest
    {
        /// <remarks>
        /// Its <see cref="PlacementDescriptor.SelectedFootprintGuid"/> member should denote just selected footprint 
        /// (if any). Other footprints should not be included.
        /// </remarks>
        public PlacementDescriptor Component { get; set; }
        /// <summary>
        /// Settable here, while IDragDropRequest only requires a getter; holds the drag image and
        /// the UI element used for the drag.
        /// </summary>
        public DragDropSourceContext Source { get; set; }
    }
}
