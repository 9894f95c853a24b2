/*
 * Widens the base bounding-rectangle collection with the given object's spatial descendants in its
 * current part. Only descendants whose owner-index attribute passes an ordinal filter against
 * BoolToInt(false) are added. The base objects are gathered first, then each matching graphical
 * child is appended to RelevantObjects.
 */
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.Iterator.Filters;
using RT_SchDataModel;
using Rt_Schematic;
using RT_Workspace;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle
{
    public class BrNonAccessibleChildren : Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle.BoundingRectangle
    {
        public BrNonAccessibleChildren(IGraphicalObject graphicalObj) : base(graphicalObj)
        {
        }

        protected override void GetRelevantObjects(IGraphicalObject graphicalObj)
        {
            base.GetRelevantObjects(graphicalObj);

            var iterator = new SchIterator(graphicalObj.GetSchDataContainer(),
                TLookupDepth.eLookupDepth_All, SchDataConsts.SpatialObjectSet);
            iterator.AddFilter_CurrentPartPrimitives();
            // This is a second narrowing on top of the part filter, so an object must pass both
            // filters to be added.
            iterator.AddFilter(new SchDataIteratorFilterOrdinal(TObjectAttribute.eAttributeOwnerIndex, SchDataIteratorFilterAbstract.BoolToInt(false)));

            foreach (var childObject in iterator.GetObjects<IGraphicalObject>())
            {
                RelevantObjects.Add(childObject);
            }
        }
    }
}
