/*
 * A schematic object that applies its moves, mirrors and rotations to a copy of its underlying
 * graphical object rather than to the original. GetObjectCopy creates that copy on first use from
 * SchData's owner, and ApplyChangesToSchData writes it back with I_RestoreFromCopy. After each
 * edit, Location is refreshed from the copy's container if a copy exists, otherwise from SchData.
 * SetSchData discards any pending copy.
 */
using Melnotro.Sch.Core.Extensions;
using Melnotro.Sch.Core.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils.HotSpot;
using NLog;
using rt_basic;
using Rt_Schematic;
using RT_SchDataModel;
using SCHInterfaces;

namespace Melnotro.Sch.Core.Design
{
    public abstract class SchematicDataObject : SchematicObject
    {
        private IGraphicalObject graphicalObject;

        protected SchematicDataObject(Layer2Id id) : base(id)
        {
        }

        /// <summary>
        /// The copy starts with no pending graphical copy, so Location is recomputed from SchData
        /// and the source's unapplied edits are not carried over.
        /// </summary>
        protected SchematicDataObject(SchematicDataObject schematicDataObject) : base(schematicDataObject)
        {
            UpdateLocation();
        }

        public override void SetSchData(ISchDataGraphicalObject newSchData)
        {
            base.SetSchData(newSchData);
            // The old copy belongs to the previous data object and must not be written back onto
            // the new one.
            graphicalObject = null;
            UpdateLocation();
        }

        /// <summary>
        /// Created once and reused until SetSchData clears it. SchData must be set, and its owner
        /// must be an IGraphicalObject.
        /// </summary>
        protected IGraphicalObject GetObjectCopy()
        {
            if (graphicalObject == null)
            {
                var schDataGraphObject = SchData.GetOwner() as IGraphicalObject;
                graphicalObject = schDataGraphObject.I_Replicate_SetOriginal() as IGraphicalObject;
            }
            return graphicalObject;
        }

        public override void MoveBy(int dx, int dy)
        {
            GetObjectCopy().MoveByXY(dx, dy);
            UpdateLocation();
        }

        public override void Mirror(Point axis)
        {
            GetObjectCopy().Mirror(axis.ToLocation());
            UpdateLocation();
        }

        public override void Rotate(Point centerPoint, TRotationBy90 rotation)
        {
            GetObjectCopy().RotateBy90(centerPoint.ToLocation(), rotation);
            UpdateLocation();
        }

        /// <summary>
        /// Uses the copy's hot spots; if it reports none, the object is added as a non-electrical
        /// object instead.
        /// </summary>
        protected override void GetSnappingPoints(IHotSpotArray array)
        {
            var graphicalObject = GetObjectCopy();
            array.AddObjectHotSpots(graphicalObject);
            if (array.GetState_Count() == 0)
            {
                HotSpotUtils.AddNonElectricalObjectToHotSpotsArray(graphicalObject, array);
            }
        }

        /// <summary>
        /// Returns without doing anything when no edit has created a copy. The copy is kept
        /// afterwards, so later edits continue from it.
        /// </summary>
        public void ApplyChangesToSchData()
        {
            if (graphicalObject == null)
            {
                return;
            }
            var schDataGraphObject = SchData.GetOwner() as IGraphicalObject;
            schDataGraphObject.I_RestoreFromCopy(graphicalObject);
            UpdateLocation();
        }

        protected void UpdateLocation()
        {
            // Prefers the copy's container so that Location reflects edits that have not been
            // applied yet.
            var schDataObject = graphicalObject?.GetSchDataContainer() as ISchDataGraphicalObject ?? SchData;
            if (schDataObject != null)
            {
                Location = schDataObject.GetLocation().ToPoint();
            }
        }
    }

}
