/*
 * Tree item with a designator and a TSdConnectionType, the kind of value that
 * ConnectionTypeToImageSourceConverter maps to an image.
 */
using RT_SystemDesign.ECO;

namespace MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree
{
    public class LogicalConnectionDataObject : GenericTreeItemDataObject
    {
        public string Designator { get; set; }

        public TSdConnectionType ConnectionType { get; set; }
    }
}
