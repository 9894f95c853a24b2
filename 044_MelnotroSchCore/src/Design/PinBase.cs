/*
 * A connectable pin with a position, designator, side and at most one connection id, where
 * Layer2Id.Empty means unconnected. Connect and disconnect change only that id. MoveBy, Rotate and
 * Mirror change the geometry, and Rotate and Mirror turn the side along with the point. Signals is
 * parsed lazily from GetName on first access. Subclasses supply schematic data and may change how
 * names and connections behave.
 */
using System;
using Melnotro.Sch.Core.Model;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils;

namespace Melnotro.Sch.Core.Design
{
    [System.Diagnostics.DebuggerDisplay("{Location,nq}, {Designator}, connection={connectionId,nq}")]
    public class PinBase : CoreObject, IConnectionItem
    {
        #region Private fields

        /// <summary>
        /// Holds Layer2Id.Empty while the pin is unconnected; HasConnection, ConnectConnection and
        /// Disconnect all read that value.
        /// </summary>
        private Layer2Id connectionId;

        #endregion

        #region Public properties

        public Point Location { get; set; }

        public string Designator { get; set; }

        /// <summary>
        /// Built on first read from the name at that moment, so a later change to Designator does
        /// not change signals that were already built.
        /// </summary>
        public Lazy<BusSignals> Signals { get; }

        public Rt_Schematic.TLeftRightSide Orientation
        {
            get;
            set;
        }

        #endregion

        #region Constructors

        public PinBase(Layer2Id id) : this(id, Layer2Id.Empty)
        {
            Signals = new Lazy<BusSignals>(() => BusSignals.Create(GetName()));
        }

        public PinBase(Layer2Id id, Layer2Id connectionId) : base(id)
        {
            this.connectionId = connectionId;
            Signals = new Lazy<BusSignals>(() => BusSignals.Create(GetName()));
        }

        public PinBase(PinBase pin) : base(pin)
        {
            this.Location = pin.Location;
            this.Designator = pin.Designator;
            this.connectionId = pin.connectionId;
            // The copy shares the source's Lazy, which was created with the source's GetName, so
            // both see the signals parsed from the source pin's name.
            this.Signals = pin.Signals;
            this.Orientation = pin.Orientation;
        }
        #endregion
        #region Public

        public new PartBase OwnerObject => base.OwnerObject as PartBase;

        public string GetLocationString()
        {
            return $"{Location.X},{Location.Y}";
        }

        public Layer2Id GetConnectionId()
        {
            return connectionId;
        }

        public virtual bool HasConnection()
        {
            return connectionId != Layer2Id.Empty;
        }

        /// <summary>
        /// A pin must be disconnected before it can be connected again, and an empty id is
        /// rejected, so a connected pin never holds Empty.
        /// </summary>
        public virtual void ConnectConnection(Layer2Id connectionId)
        {
            if (this.connectionId != Layer2Id.Empty)
            {
                throw new System.InvalidOperationException("Pin is already connected.");
            }
            if (connectionId == Layer2Id.Empty)
            {
                throw new System.ArgumentException("Empty id value", nameof(connectionId));
            }
            this.connectionId = connectionId;
        }

        /// <summary>
        /// Returns the previous id, or Empty if there was none, so a caller can update the
        /// connection it detached from.
        /// </summary>
        public virtual Layer2Id Disconnect()
        {
            Layer2Id connection = this.connectionId;
            this.connectionId = Layer2Id.Empty;
            return connection;
        }

        public virtual bool AllowToConnectEmptyConnection()
        {
            return true;
        }

        public virtual string GetName()
        {
            return Designator;
        }

        public virtual void MoveBy(int dx, int dy)
        {
            Location = Location.MoveBy(dx, dy);
        }

        public virtual RT_SchDataModel.ISchDataGraphicalObject GetSchData()
        {
            return null;
        }

        /// <summary>
        /// The location turns about centerPoint and the side turns by the same step, which keeps
        /// the pin facing outward from its part.
        /// </summary>
        public virtual void Rotate(Point centerPoint, Rt_Schematic.TRotationBy90 rotation)
        {
            Location = CommandUtils.RotatePoint(centerPoint, rotation, Location, false);
            Orientation = GeometryUtils.Rotate(Orientation, rotation);
        }

        public virtual void Mirror(Point axis)
        {
            Location = CommandUtils.MirrorCoords(axis, Location);
            Orientation = GeometryUtils.Mirror(Orientation);
        }
        #endregion
    }
}
