/*
 * Builds a bounding rectangle from an object's directed children without complex text objects.
 * After the base collection, each graphical child is added if it is a current-part primitive, has
 * a spatial type outside Consts.cComplexTextObjectSet and matches the designator filter with
 * false.
 */
namespace Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle
{
    using Melnotro.Sch.DataModel.EngineObjects.Iterator;
    using Melnotro.Sch.DataModel.Utils;
    using RT_SchDataModel;
    using Rt_Schematic;
    using SCHInterfaces;
    using Consts = Rt_Schematic.Consts;

    public class BrVisibleChildrenNoParameter : BoundingRectangle
    {
        public BrVisibleChildrenNoParameter(IGraphicalObject graphicalObj) : base(graphicalObj)
        {
        }

        protected override void GetRelevantObjects(IGraphicalObject graphicalObj)
        {
            base.GetRelevantObjects(graphicalObj);
            // The constant set is wrapped in a new TObjectSet before the exclusion, and the result
            // is rebuilt on every call.
            TObjectSet filter1 = SchDataConsts.SpatialObjectSet.CreateExcept(new TObjectSet(Consts.cComplexTextObjectSet));
            var iter = new SchIterator(
                                        graphicalObj.GetSchDataContainer(),
                                        TLookupDepth.eLD_DirectedChildren,
                                        filter1);
            iter.AddFilter_CurrentPartPrimitives();
            iter.AddFilter(new Melnotro.Sch.DataModel.Iterator.Filters.SchDataIteratorFilterOrdinal(TObjectAttribute.eDesignator, Melnotro.Sch.DataModel.Iterator.Filters.SchDataIteratorFilterAbstract.BoolToInt(false)));
            foreach (SchBasicContainer basicContainer in iter)
            {
                // Containers that are not graphical objects are ignored.
                if (basicContainer is IGraphicalObject childGraphicalObj)
                {
                    this.RelevantObjects.Add(childGraphicalObj);
                }
            }
        }
    }
}
