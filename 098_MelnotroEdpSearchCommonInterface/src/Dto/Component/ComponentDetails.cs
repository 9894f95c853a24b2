using System.Collections.Generic;
using Melnotro.Edp.Search.Common.Interfaces.Dto.Component.Previews;

namespace Melnotro.Edp.Search.Common.Interfaces.Dto.Component
{
    /// <summary>
    /// A component revision with its models.
    /// </summary>
    public class ComponentDetails
    {
        public RevisionInfoDto RevisionInfo { get; set; }

        public List<SchPreview> Symbols { get; set; }

        public List<PcbPreview> Footprints { get; set; }

        public List<SimPreview> Simulations { get; set; }
    }

    /// <summary>
    /// Revision id and lifecycle state of a vault item revision; LifeCycleStateColor is 0xRRGGBB.
    /// </summary>
    public class RevisionInfoDto
    {
        public string RevisionGuid { get; set; }

        public string RevisionId { get; set; }

        public string LifeCycleStateHrid { get; set; }

        public uint LifeCycleStateColor { get; set; }

        public string FolderId { get; set; }
    }
}

namespace Melnotro.Edp.Search.Common.Interfaces.Dto.Component
{
    /// <summary>
    /// A link of a vault item to another item (e.g. a datasheet or reference), with its parameters.
    /// </summary>
    public class ItemLinkDto
    {
        public string LinkGuid { get; set; }

        public string СhildItemGuid { get; set; }

        public string LinkName { get; set; }

        public string LinkType { get; set; }

        public ItemLinkParameterDto[] Parameters { get; set; }
    }

    public class ItemLinkParameterDto
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
