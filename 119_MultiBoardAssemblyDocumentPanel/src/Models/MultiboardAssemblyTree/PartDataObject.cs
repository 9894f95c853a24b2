/*
 * Internal tree model for a part, whose type defaults to mpt_Part, with a file name, designator,
 * title and a link to a parent part's data.
 */
using Melnotro.Designer.MultiBoardAssembly.Contracts;
using RT_MBA.Types;

namespace MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyTree
{
    class PartDataObject : GenericTreeItemDataObject, IPartDataObject
    {
        public TMBAPartType PartType { get; set; } = TMBAPartType.mpt_Part;

        public string PartFileName { get; set; }

        public string Designator { get; set; }

        public string Title { get; set; }

        public IPartDataObject ParentPartData { get; set; }
    }
}
