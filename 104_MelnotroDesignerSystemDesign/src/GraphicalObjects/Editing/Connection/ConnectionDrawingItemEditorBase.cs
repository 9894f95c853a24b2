/*
 * Abstract base for connection editors that adds no members to InteractiveDrawingItemEditorBase.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Connection
{
    internal abstract class ConnectionDrawingItemEditorBase : InteractiveDrawingItemEditorBase
    {
    }
}
