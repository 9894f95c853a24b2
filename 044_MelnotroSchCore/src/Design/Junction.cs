/*
 * Point on a connection that can be tied to at most one pin. PinId stays Layer2Id.Empty while the
 * junction is unconnected. ConnectPin refuses a second pin, and Disconnect returns the old id.
 * Move, rotate and mirror change only the location.
 */
namespace Melnotro.Sch.Core.Design;

using System;
using System.Diagnostics;
using Melnotro.Sch.Core.Utils;
using Rt_Schematic;

[DebuggerDisplay("{Location,nq}, pin={PinId,nq}")]
public class Junction : CoreObject
{
    public Point Location { get; set; }

    public Layer2Id PinId { get; private set; } = Layer2Id.Empty;

    public Junction(Layer2Id id, Point location, CoreObject owner)
        : base(id)
    {
        this.Location = location;
        this.SetOwner(owner);
    }

    /// <summary>
    /// The copy keeps the source's pin id but takes the owner it is given, so a cloned connection
    /// can own the cloned junctions.
    /// </summary>
    protected Junction(Junction junction, CoreObject owner)
        : base(junction)
    {
        this.Location = junction.Location;
        this.PinId = junction.PinId;
        this.SetOwner(owner);
    }

    public virtual Junction Clone(CoreObject owner)
    {
        var clone = new Junction(this, owner);
        return clone;
    }

    public bool HasPin()
    {
        return this.PinId != Layer2Id.Empty;
    }

    /// <summary>
    /// Throws InvalidOperationException when a pin is already set; call Disconnect first to replace
    /// the pin.
    /// </summary>
    public void ConnectPin(Layer2Id pinId)
    {
        if (this.HasPin())
        {
            throw new InvalidOperationException("Junction is already connected.");
        }

        this.PinId = pinId;
    }

    /// <summary>
    /// On an unconnected junction this returns Layer2Id.Empty.
    /// </summary>
    public Layer2Id Disconnect()
    {
        var pinId = this.PinId;
        this.PinId = Layer2Id.Empty;
        return pinId;
    }

    public string GetLocationString()
    {
        // Example: a location of (100, 250) gives "100,250".
        return $"{this.Location.X},{this.Location.Y}";
    }

    public virtual void MoveBy(int dx, int dy)
    {
        this.Location = this.Location.MoveBy(dx, dy);
    }

    public virtual void Rotate(Point centerPoint, TRotationBy90 rotation)
    {
        this.Location = CommandUtils.RotatePoint(centerPoint, rotation, this.Location, false);
    }

    public virtual void Mirror(Point axis)
    {
        this.Location = CommandUtils.MirrorCoords(axis, this.Location);
    }
}
