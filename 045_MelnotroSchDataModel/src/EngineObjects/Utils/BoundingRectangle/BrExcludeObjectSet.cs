/*
 * Builds a bounding rectangle from an object's children at eLD_Children depth, leaving out a
 * caller-chosen set of object types and keeping only current-part primitives.
 */
namespace Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle
{
    using Melnotro.Sch.DataModel.EngineObjects.Iterator;
    using Melnotro.Sch.DataModel.Utils;
    using RT_SchDataModel;
    using Rt_Schematic;
    using SCHInterfaces;

    internal class BrExcludeObjectSet : BoundingRectangle
    {
        /// <summary>
        /// Computed once in the constructor as the spatial object set minus the excluded types, so
        /// every later collection on this instance uses the same set.
        /// </summary>
        private readonly TObjectSet objectsFilter;

        public BrExcludeObjectSet(IGraphicalObject graphicalObject, TObjectSet objectsToExclude) : base(graphicalObject)
        {
            this.objectsFilter = SchDataConsts.SpatialObjectSet.CreateExcept(objectsToExclude);
        }

        protected override void GetRelevantObjects(IGraphicalObject graphicalObject)
        {
            base.GetRelevantObjects(graphicalObject);
            // Only the type filter and the current-part filter apply here; no designator attribute
            // filter is added, unlike most sibling classes.
            var iter = new SchIterator(
                                        graphicalObject.GetSchDataContainer(),
                                        TLookupDepth.eLD_Children,
                                        this.objectsFilter);
            iter.AddFilter_CurrentPartPrimitives();
            foreach (SchBasicContainer basicContainer in iter)
            {
                if (basicContainer is IGraphicalObject childGraphicalObj)
                {
                    this.RelevantObjects.Add(childGraphicalObj);
                }
            }
        }
    }
}
