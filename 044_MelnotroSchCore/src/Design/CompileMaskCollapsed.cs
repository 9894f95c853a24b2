using Melnotro.Sch.Core.Model;

namespace Melnotro.Sch.Core.Design;

/// <summary>
/// CompileMaskCollapsed is an Melnotro Designer internal property block, it stores collapsed information and it doesn't appear on the document.
/// CompileMaskCollapsed is always located after the last SheetSymbol property block within the document.
/// </summary>
public class CompileMaskCollapsed : SchematicDataObject
{
    private readonly Box2 boundingBox;

    /// <summary>
    /// The box is stored as given and never moved, rotated or mirrored here.
    /// </summary>
    public CompileMaskCollapsed(Layer2Id id, Box2 boundingBox) : base(id)
    {
        this.boundingBox = boundingBox;
    }

    public CompileMaskCollapsed(CompileMaskCollapsed compileMaskCollapsed) : base(compileMaskCollapsed)
    {
        boundingBox = compileMaskCollapsed.boundingBox;
    }

    public override void Accept(ISchObjectVisitor visitor)
    {
        visitor.Visit(this);
    }

    public Box2 BoundingBox()
    {
        return boundingBox;
    }
}
