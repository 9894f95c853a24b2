/*
 * Base class for objects placed on a schematic sheet. It tracks their location, orientation,
 * mirror state and the underlying graphical data object, and the owning SchematicData is reached
 * through OwnerObject. The move, rotate and mirror operations update only these fields.
 * AlignToGrid gathers snapping points, asks HotSpotUtils for the offset to the best grid position
 * and applies it through the virtual MoveBy.
 */
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot;
using rt_basic;
using Rt_Schematic;
using RT_SchDataModel;
using SCHInterfaces;
using System;

namespace Melnotro.Sch.Core.Design
{
    public abstract class SchematicObject : CoreObject, IHasSchData
    {
        public ISchDataGraphicalObject SchData { get; private set; }
        public virtual Point Location { get; set; }
        public TRotationBy90 Orientation { get; set; }
        public bool IsMirrored { get; set; }

        protected SchematicObject(Layer2Id id) : base(id)
        {
        }

        protected SchematicObject(SchematicObject schematicObject) : base(schematicObject)
        {
            SchData = schematicObject.SchData;
            Location = schematicObject.Location;
            Orientation = schematicObject.Orientation;
            IsMirrored = schematicObject.IsMirrored;
        }

        public abstract void Accept(ISchObjectVisitor visitor);

        protected override SchematicData GetSchematic()
        {
            return OwnerObject as SchematicData;
        }

        public ISchDataGraphicalObject GetSchData()
        {
            return SchData;
        }

        /// <summary>
        /// newSchData must be non-null, because Location is read from it immediately.
        /// </summary>
        public virtual void SetSchData(ISchDataGraphicalObject newSchData)
        {
            SchData = newSchData;
            Location = newSchData.GetLocation().ToPoint();
        }

        public virtual void MoveBy(int dx, int dy)
        {
            if (dx != 0 || dy != 0)
            {
                Location = Location.MoveBy(dx, dy);
            }
        }

        /// <summary>
        /// The new rotation is merged with the current one, taking the mirror state into account,
        /// and the location is rotated about centerPoint.
        /// </summary>
        public virtual void Rotate(Point centerPoint, TRotationBy90 rotation)
        {
            Orientation = CommandUtils.MergeRotations(Orientation, rotation, IsMirrored);
            Location = CommandUtils.RotatePoint(centerPoint, rotation, Location, false);
        }

        /// <summary>
        /// Mirroring twice restores the original mirror flag.
        /// </summary>
        public virtual void Mirror(Point axis)
        {
            Location = CommandUtils.MirrorCoords(axis, Location);
            IsMirrored = !IsMirrored;
        }

        /// <summary>
        /// Any gridSize of zero or below throws. Subclasses supply their own points through
        /// GetSnappingPoints, and the move is skipped when the offset is zero.
        /// </summary>
        public virtual void AlignToGrid(int gridSize)
        {
            if (gridSize <= 0)
            {
                throw new ArgumentException("Negative grid size");
            }

            var hotSpots = HotSpotArrayFactory.Instance.CreateHotSpotArray();
            GetSnappingPoints(hotSpots);
            var offset = HotSpotUtils.GetOffset_ForBestGrid(hotSpots, false, 0, true, gridSize);

            if (offset.X != 0 || offset.Y != 0)
            {
                MoveBy(offset.X, offset.Y);
            }
        }

        /// <summary>
        /// By default only the object's location is snapped.
        /// </summary>
        protected virtual void GetSnappingPoints(IHotSpotArray array)
        {
            array.AddSingleLocation(Location.ToLocation());
        }

        public bool HasSchDataModel()
        {
            return SchData != null;
        }
    }
}
