/*
 * A pin entry placed on one side of an EntryContainer, whose location is tied to its side and to
 * DistanceFromTop. SetSchData adopts a data record and pulls location, name, side and distance
 * from it. UpdateFromSchData re-reads only the geometry, and UpdateSchData writes the geometry
 * back. SetDistanceFromTop and SetLocationFromSideAndDistanceFromTop keep the location and the
 * distance consistent, and Rotate and Mirror recompute the distance after the base transform.
 */
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using RT_SchDataModel;

namespace Melnotro.Sch.Core.Design
{
    /// <summary>
    /// Represents a <see cref="Component"/> pin entry.
    /// </summary>
    public abstract class BasicEntry : PinBase, IHasSchData
    {
        /// <summary>
        /// Pin entry schematic data object.
        /// </summary>
        public ISchDataBasicEntry SchData { get; private set; }

        /// <summary>
        /// Gets a container of this <see cref="BasicEntry"/>.
        /// </summary>
        public new EntryContainer OwnerObject => base.OwnerObject as EntryContainer;

        /// <summary>
        /// Represents a Pin distance with respect to top of component pin.
        /// </summary>
        public int DistanceFromTop { get; set; }

        public BasicEntry(Layer2Id id) : base(id)
        {
        }

        public BasicEntry(Layer2Id id, Layer2Id connectionId) : base(id, connectionId)
        {
        }

        public BasicEntry(BasicEntry basicEntry) : base(basicEntry)
        {
            // The copy takes over the source's data record and distance, so UpdateSchData on the
            // copy writes to that same record.
            SchData = basicEntry.SchData;
            DistanceFromTop = basicEntry.DistanceFromTop;
        }

        /// <summary>
        /// newSchData must not be null, since every field is read from it. A null name becomes an
        /// empty designator.
        /// </summary>
        public virtual void SetSchData(ISchDataBasicEntry newSchData)
        {
            SchData = newSchData;
            Location = newSchData.GetLocation().ToPoint();
            Designator = newSchData.GetName() ?? string.Empty;
            Orientation = newSchData.GetSide();
            DistanceFromTop = newSchData.GetDistanceFromTop();
        }

        public override ISchDataGraphicalObject GetSchData()
        {
            return SchData;
        }

        /// <summary>
        /// Unlike SetSchData, this keeps the current record and designator and refreshes only
        /// location, side and distance.
        /// </summary>
        public virtual void UpdateFromSchData(ISchDataBasicEntry basicEntry)
        {
            Location = basicEntry.GetLocation().ToPoint();
            Orientation = basicEntry.GetSide();
            DistanceFromTop = basicEntry.GetDistanceFromTop();
        }

        /// <summary>
        /// SchData must already be set by SetSchData or the copy constructor, because the id-only
        /// constructors leave it null.
        /// </summary>
        public virtual void UpdateSchData()
        {
            SchData.SetLocation(Location.ToLocation());
            SchData.SetSide(Orientation);
            SchData.SetDistanceFromTop(DistanceFromTop);
        }

        /// <summary>
        /// The location moves by the change in distance along the entry's edge. For example, a
        /// left-side entry going from 10 to 30 moves by (0, -20), while a top or bottom entry going
        /// from 10 to 30 moves by (+20, 0).
        /// </summary>
        public void SetDistanceFromTop(int newDistance)
        {
            var distanceDifference = newDistance - DistanceFromTop;
            DistanceFromTop = newDistance;

            // Left and right entries sit on vertical edges, so their distance runs along Y.
            var isVertical = Orientation == Rt_Schematic.TLeftRightSide.eLeft || Orientation == Rt_Schematic.TLeftRightSide.eRight;
            if (isVertical)
            {
                Location = Location.MoveBy(0, - distanceDifference);
            }
            else
            {
                Location = Location.MoveBy(distanceDifference, 0);
            }
        }

        /// <summary>
        /// A null argument falls back to OwnerObject. Left and right entries measure down from the
        /// owner's Y and sit at the owner's X, or at X plus XSize. Other sides measure right from
        /// the owner's X and sit at the owner's Y when up, or at Y minus YSize otherwise. For
        /// example, an owner at (100,200) with XSize 50 and a right entry at distance 30 gives
        /// (150,170).
        /// </summary>
        public void SetLocationFromSideAndDistanceFromTop(EntryContainer owner)
        {
            if (owner == null)
            {
                owner = OwnerObject;
            }
            var location = Location.ToLocation();
            var ownerLocation = owner.Location;
            if (Orientation == Rt_Schematic.TLeftRightSide.eRight ||
                Orientation == Rt_Schematic.TLeftRightSide.eLeft)
            {
                location.Y = ownerLocation.Y - DistanceFromTop;
                location.X = Orientation == Rt_Schematic.TLeftRightSide.eLeft
                    ? ownerLocation.X
                    : ownerLocation.X + owner.SchData.GetXSize();
            }
            else
            {
                location.X = ownerLocation.X + DistanceFromTop;
                location.Y = Orientation == Rt_Schematic.TLeftRightSide.eUp
                    ? ownerLocation.Y
                    : ownerLocation.Y - owner.SchData.GetYSize();
            }

            Location = location.ToPoint();
        }

        public override void Rotate(Point centerPoint, Rt_Schematic.TRotationBy90 rotation)
        {
            // The side is captured before base.Rotate so that RotateEntry receives the side the
            // distance was measured on. OwnerObject must be set, because its Width and Height are
            // read.
            var orientation = Orientation;
            base.Rotate(centerPoint, rotation);
            var (_, distanceFromTop) = GeometryUtils.RotateEntry(orientation, DistanceFromTop, rotation, OwnerObject.Width, OwnerObject.Height);
            DistanceFromTop = distanceFromTop;
        }

        public override void Mirror(Point axis)
        {
            base.Mirror(axis);
            // When Orientation.IsVertical() holds, the distance is measured from the opposite end
            // of the owner's width. For example, width 80 and distance 20 becomes 60.
            if (Orientation.IsVertical())
            {
                DistanceFromTop = OwnerObject.Width - DistanceFromTop;
            }
        }
    }
}
