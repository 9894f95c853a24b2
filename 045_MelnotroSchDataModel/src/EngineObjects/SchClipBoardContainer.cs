/*
 * Container for clipboard objects that can check whether all of its direct spatial children are of
 * one kind, such as harness, sheet or high-level code entries. It also carries a snapshot flag
 * that is held only in this object.
 */
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.Objects;
using Rt_Schematic;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects
{
    public class SchClipBoardContainer : SchGraphicalObject, IClipBoardContainer
    {
        /// <summary>
        /// Held only in this object, not in the data object.
        /// </summary>
        private bool snapShot;

        protected SchClipBoardContainer(SchDataClipBoardContainer dataObject) : base(dataObject) { }

        public static SchClipBoardContainer Create(SchDataClipBoardContainer dataObject)
        {
            var result = new SchClipBoardContainer(dataObject);
            result.Init();
            return result;
        }

        public override TObjectId GetState_ObjectId() => TObjectId.eClipBD_Container;

        public bool ContainsOnlyHarnessEntries() =>
            ContainsOnlyObjectKind(TObjectId.eHarnessEntry);

        public bool ContainsOnlyHighLevelCodeEntries() =>
            ContainsOnlyObjectKind(TObjectId.eHLC_SheetEntry);

        public bool ContainsOnlySheetEntries() =>
            ContainsOnlyObjectKind(TObjectId.eSheetEntry);

        public bool IsSnapShot() => this.snapShot;
        public void SetSnapShot(bool value) => this.snapShot = value;

        /// <summary>
        /// Checks only direct children from the spatial object set and returns false at the first
        /// other kind. An empty container returns true.
        /// </summary>
        private bool ContainsOnlyObjectKind(TObjectId objectId)
        {
            foreach (var obj in SchIterator.GetObjects<IGraphicalObject>((RT_SchDataModel.ISchDataObject)((SchContainer)this).DataObject,
                         RT_SchDataModel.TLookupDepth.eSimpleChildren, SchDataConsts.SpatialObjectSet))
            {
                if (obj.GetState_ObjectId() != objectId)
                    return false;
            }
            return true;
        }
    }
}
