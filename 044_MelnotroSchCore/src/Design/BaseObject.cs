/*
 * A plain schematic data object that only routes itself to the visitor's BaseObject overload.
 */
namespace Melnotro.Sch.Core.Design;

public class BaseObject : SchematicDataObject
{
    public BaseObject(Layer2Id id) : base(id)
    {
    }

    public BaseObject(BaseObject baseObject) : base(baseObject)
    {
    }

    public override void Accept(ISchObjectVisitor visitor)
    {
        visitor.Visit(this);
    }
}
