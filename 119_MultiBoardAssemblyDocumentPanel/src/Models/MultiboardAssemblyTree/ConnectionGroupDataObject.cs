/*
 * Tree node type with no members beyond those of GenericTreeItemDataObject.
 */
namespace MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree
{
    public class ConnectionGroupDataObject : GenericTreeItemDataObject
    {
    }
}
