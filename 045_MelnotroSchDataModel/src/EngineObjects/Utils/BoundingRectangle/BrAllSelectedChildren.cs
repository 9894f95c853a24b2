/*
 * Builds a bounding rectangle from the selected children of an object. GetRelevantObjects runs the
 * base collection, then walks the children at eLD_Children depth over spatial object types,
 * filtered to current-part primitives and to the designator attribute matching false. Each
 * selected child is added. When a selected child has no bounding rectangle of its own, GetChildren
 * first adds that child's directed children, so their extent stands in for it.
 */
namespace Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle
{
    using Melnotro.Sch.DataModel.EngineObjects.Iterator;
    using RT_SchDataModel;
    using Rt_Schematic;
    using SCHInterfaces;

    /// <summary>
    /// This class represents the bounding rectangle for the object using selected objects.
    /// </summary>
    public class BrAllSelectedChildren : BoundingRectangle
    {
        public BrAllSelectedChildren(IGraphicalObject graphicalObj) : base(graphicalObj)
        {
        }

        protected override void GetRelevantObjects(IGraphicalObject graphicalObj)
        {
            base.GetRelevantObjects(graphicalObj);
            var iter = new SchIterator(
                                        graphicalObj.GetSchDataContainer(),
                                        TLookupDepth.eLD_Children,
                                        SchDataConsts.SpatialObjectSet);
            iter.AddFilter_CurrentPartPrimitives();
            iter.AddFilter(new Melnotro.Sch.DataModel.Iterator.Filters.SchDataIteratorFilterOrdinal(TObjectAttribute.eDesignator, Melnotro.Sch.DataModel.Iterator.Filters.SchDataIteratorFilterAbstract.BoolToInt(false)));
            // Unselected children are passed over entirely, so their own children are never
            // visited either.
            foreach (IGraphicalObject childGraphicalObj in iter.GetObjects<IGraphicalObject>())
            {
                if (!childGraphicalObj.GetState_Selection())
                {
                    continue;
                }

                if (!childGraphicalObj.HasOwnBoundingRectangle())
                {
                    // Runs before the Add below, so a child's descendants land in RelevantObjects
                    // ahead of the child itself.
                    this.GetChildren(childGraphicalObj);
                }
                this.RelevantObjects.Add(childGraphicalObj);
            }
        }

        private void GetChildren(IGraphicalObject graphicalObj)
        {
            var iter = new SchIterator(
                                        graphicalObj.GetSchDataContainer(),
                                        TLookupDepth.eLD_DirectedChildren,
                                        SchDataConsts.SpatialObjectSet);
            iter.AddFilter_CurrentPartPrimitives();
            // Unlike the outer pass, this one also filters on the eSchDocument attribute matching
            // false, besides the designator filter, and then adds every result without any
            // selection or state check.
            iter.AddFilter(new Melnotro.Sch.DataModel.Iterator.Filters.SchDataIteratorFilterOrdinal(TObjectAttribute.eSchDocument, Melnotro.Sch.DataModel.Iterator.Filters.SchDataIteratorFilterAbstract.BoolToInt(false)));
            iter.AddFilter(new Melnotro.Sch.DataModel.Iterator.Filters.SchDataIteratorFilterOrdinal(TObjectAttribute.eDesignator, Melnotro.Sch.DataModel.Iterator.Filters.SchDataIteratorFilterAbstract.BoolToInt(false)));
            foreach (IGraphicalObject childGraphicalObj in iter.GetObjects<IGraphicalObject>())
            {
                this.RelevantObjects.Add(childGraphicalObj);
            }
        }
    }
}
