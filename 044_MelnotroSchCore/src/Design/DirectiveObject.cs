/*
 * Base for directives placed on a sheet that tracks the ids of the connections and blankets each
 * directive is attached to. The connect methods add an id only once. The single disconnects report
 * whether the id was present. The bulk disconnects return the removed ids so the caller can update
 * the other side of each link.
 */
namespace Melnotro.Sch.Core.Design;

using System.Collections.Generic;

public abstract class DirectiveObject : SchematicObject
{
    private readonly List<Layer2Id> connectionsIds = new List<Layer2Id>();
    private readonly List<Layer2Id> blanketsIds = new List<Layer2Id>();

    protected DirectiveObject(Layer2Id id, Point location)
        : base(id)
    {
        this.Location = location;
    }

    protected DirectiveObject(DirectiveObject directiveObject)
        : base(directiveObject)
    {
        this.connectionsIds.AddRange(directiveObject.connectionsIds);
        this.blanketsIds.AddRange(directiveObject.blanketsIds);
    }

    public IReadOnlyList<Layer2Id> GetConnectionsIds()
    {
        return this.connectionsIds;
    }

    public IReadOnlyList<Layer2Id> GetBlanketsIds()
    {
        return this.blanketsIds;
    }

    /// <summary>
    /// Adding an id that is already in the list does nothing, so the list never holds duplicates.
    /// </summary>
    public void ConnectConnection(Layer2Id connectionId)
    {
        if (!this.connectionsIds.Contains(connectionId))
        {
            this.connectionsIds.Add(connectionId);
        }
    }

    public bool DisconnectConnection(Layer2Id connectionId)
    {
        return this.connectionsIds.Remove(connectionId);
    }

    public List<Layer2Id> DisconnectConnections()
    {
        // The snapshot is taken before Clear so the caller gets back the removed ids. On an empty
        // list this returns an empty list.
        var removed = new List<Layer2Id>(this.connectionsIds);
        this.connectionsIds.Clear();
        return removed;
    }

    public void ConnectBlanket(Layer2Id blanketId)
    {
        if (!this.blanketsIds.Contains(blanketId))
        {
            this.blanketsIds.Add(blanketId);
        }
    }

    public bool DisconnectBlanket(Layer2Id blanketId)
    {
        return this.blanketsIds.Remove(blanketId);
    }

    public List<Layer2Id> DisconnectBlankets()
    {
        var removed = new List<Layer2Id>(this.blanketsIds);
        this.blanketsIds.Clear();
        return removed;
    }

    public override void Mirror(Point axis)
    {
        base.Mirror(axis);
        // After the base mirror the mirrored flag is set back to false, so a directive is not left
        // flagged as mirrored. NoErc shows mirroring through its orientation instead.
        this.IsMirrored = false;
    }

    public abstract Rt_Schematic.TObjectId GetDirectiveType();
}
