/*
 * Editing modes for drawing items, from creation through drags to deleting.
 */
namespace Melnotro.Designer.SystemDesign.Interfaces.Editing
{
    public enum DrawingItemEditingMode
    {
        Creation,
        SelectedItemsEditing,
        ObjectDrag,
        ControlPointDrag,
        ControlDrag,
        Deleting,
    }
}
