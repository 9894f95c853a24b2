/*
 * Common contract for drag-drop requests: each must supply a source context.
 */
namespace Melnotro.Edp.PartSearch.Engine.Interfaces.EdpInteraction
{
    public interface IDragDropRequest
    {
        DragDropSourceContext Source { get; }
    }
}
