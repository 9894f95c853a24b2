// Host API (RT_DragDrop) type the placement code calls, declared from its call sites.
namespace RT_DragDrop
{
    /// <summary>
    /// Extra "Name=Value|..." parameters carried by a drag-and-drop object (e.g. StartTime).
    /// </summary>
    public interface IDragDropObjectParameters
    {
        string GetAsString();

        void SetAsString(string argValue);
    }
}
