/*
 * Tree item for a physical connection, with its designator and net name.
 */
namespace MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree
{
    public class PhysicalConnectionDataObject : GenericTreeItemDataObject
    {
        public string Designator { get; set; }

        public string NetName { get; set; }
    }
}
