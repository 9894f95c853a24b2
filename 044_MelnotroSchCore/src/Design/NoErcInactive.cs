/*
 * Inactive no-ERC object that adds nothing to its base except a copy constructor and dispatch to
 * its own visitor overload.
 */
namespace Melnotro.Sch.Core.Design;

public class NoErcInactive : SchematicDataObject
{
    public NoErcInactive(Layer2Id id)
        : base(id)
    {
    }

    public NoErcInactive(NoErcInactive noErc)
        : base(noErc)
    {
    }

    public override void Accept(ISchObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
