/*
 * Net label at a point whose text names the net; the text is parsed into bus signals only when
 * first needed. The label tracks the ids of the connections it touches, without duplicates. It
 * takes its orientation and mirroring from label data when that data is set.
 */
namespace Melnotro.Sch.Core.Design;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using Melnotro.Sch.Core.Model;
using RT_SchDataModel;

[DebuggerDisplay("{Location,nq}, {Text}")]
public class NetLabel : SchematicObject, IConnectionItem, ITraceObject
{
    public new ISchDataNetLabel? SchData => base.SchData as ISchDataNetLabel;

    public string Text { get; }

    public Lazy<BusSignals> Signals { get; }

    private readonly List<Layer2Id> connectionsIds = new List<Layer2Id>();

    public NetLabel(Layer2Id id, Point location, string text)
        : base(id)
    {
        this.Location = location;
        this.Text = text;
        // Parsing runs on the first read of Signals.Value, not at construction.
        this.Signals = new Lazy<BusSignals>(() => BusSignals.Create(text));
    }

    public NetLabel(NetLabel netLabel)
        : base(netLabel)
    {
        this.Text = netLabel.Text;
        this.connectionsIds.AddRange(netLabel.connectionsIds);
        // The text is copied as well, so the shared Lazy parses the same string. If it has already
        // been evaluated, the copy reuses that result.
        this.Signals = netLabel.Signals; // Immutable
    }

    public IReadOnlyList<Layer2Id> GetConnectionsIds()
    {
        return this.connectionsIds;
    }

    public void ConnectConnection(Layer2Id connectionId)
    {
        // A connection id that is already present is not added again.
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
        // The ids are captured before clearing so the caller can detach the label from each
        // connection.
        var removed = new List<Layer2Id>(this.connectionsIds);
        this.connectionsIds.Clear();
        return removed;
    }

    public string? GetName()
    {
        return this.Text;
    }

    public override void Accept(ISchObjectVisitor visitor)
    {
        visitor.Visit(this);
    }

    public override void SetSchData(ISchDataGraphicalObject newSchData)
    {
        base.SetSchData(newSchData);

        // If the new data is not net-label data, the cast yields null and the orientation and
        // mirroring stay as they were.
        if (this.SchData is not null)
        {
            this.Orientation = this.SchData.GetOrientation();
            this.IsMirrored = this.SchData.GetIsMirrored();
        }
    }
}
