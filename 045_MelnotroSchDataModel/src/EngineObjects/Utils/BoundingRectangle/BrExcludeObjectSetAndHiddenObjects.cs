/*
 * Narrows BrExcludeObjectSet with the designator attribute filter. It collects the object plus its
 * children at eLD_Children depth, over spatial types minus the excluded set, restricted to
 * current-part primitives and to the designator attribute matching false.
 */
namespace Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle
{
    using Melnotro.Sch.DataModel.EngineObjects.Iterator;
    using Melnotro.Sch.DataModel.Utils;
    using RT_SchDataModel;
    using Rt_Schematic;
    using SCHInterfaces;

    internal class BrExcludeObjectSetAndHiddenObjects : BrExcludeObjectSet
    {
        /// <summary>
        /// A separate private field from the base class's field of the same name, built from the
        /// same arguments, so both hold equal sets.
        /// </summary>
        private readonly TObjectSet objectsFilter;

        public BrExcludeObjectSetAndHiddenObjects(IGraphicalObject graphicalObject, TObjectSet objectsToExclude) : base(graphicalObject, objectsToExclude)
        {
            this.objectsFilter = SchDataConsts.SpatialObjectSet.CreateExcept(objectsToExclude);
        }

        protected override void GetRelevantObjects(IGraphicalObject graphicalObject)
        {
            // Only the object itself is taken from the base classes: the exclusion pass would add
            // every non-excluded child, designator-flagged ones too, before the pass below.
            RelevantObjects.Add(graphicalObject);
            var iter = new SchIterator(
                                        graphicalObject.GetSchDataContainer(),
                                        TLookupDepth.eLD_Children,
                                        this.objectsFilter);
            iter.AddFilter(new Melnotro.Sch.DataModel.Iterator.Filters.SchDataIteratorFilterOrdinal(TObjectAttribute.eDesignator, Melnotro.Sch.DataModel.Iterator.Filters.SchDataIteratorFilterAbstract.BoolToInt(false)));
            iter.AddFilter_CurrentPartPrimitives();
            // Each result is added as returned, with no selection or disabled-state check.
            foreach (IGraphicalObject childGraphicalObj in iter.GetObjects<IGraphicalObject>())
            {
                RelevantObjects.Add(childGraphicalObj);
            }
        }
    }
}
