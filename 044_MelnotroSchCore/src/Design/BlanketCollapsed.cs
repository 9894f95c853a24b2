using Melnotro.Sch.Core.Model;

namespace Melnotro.Sch.Core.Design;

/// <summary>
/// BlanketCollapsed is an Melnotro Designer internal property block, it stores collapsed information and it doesn't appear on the document.
/// There can only be one BlanketCollapsed property block within the whole document.
/// </summary>
public class BlanketCollapsed : SchematicDataObject
{
    public BlanketCollapsed(Layer2Id id) : base(id)
    {
    }

    public BlanketCollapsed(BlanketCollapsed blanketCollapsed) : base(blanketCollapsed)
    {
    }

    public override void Accept(ISchObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
