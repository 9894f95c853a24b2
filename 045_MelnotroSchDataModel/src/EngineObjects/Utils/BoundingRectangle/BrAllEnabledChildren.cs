/*
 * Collects the objects whose extent forms a bounding rectangle. After the base collection, it
 * walks the object's directed children among spatial object types. These are limited to
 * current-part primitives and to the designator attribute matching false, and each graphical child
 * that is not disabled is added.
 */
namespace Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle
{
    using Melnotro.Sch.DataModel.EngineObjects.Iterator;
    using RT_SchDataModel;
    using Rt_Schematic;
    using SCHInterfaces;

    /// <summary>
    /// This class represents the bounding rectangle for the object, using its children.
    /// </summary>
    public class BrAllEnabledChildren : BoundingRectangle
    {
        public BrAllEnabledChildren(IGraphicalObject graphicalObj) : base(graphicalObj)
        {
        }

        protected override void GetRelevantObjects(IGraphicalObject graphicalObj)
        {
            base.GetRelevantObjects(graphicalObj);
            var iter = new SchIterator(
                                         graphicalObj.GetSchDataContainer(),
                                         TLookupDepth.eLD_DirectedChildren,
                                         SchDataConsts.SpatialObjectSet);

            iter.AddFilter_CurrentPartPrimitives();
            iter.AddFilter(new Melnotro.Sch.DataModel.Iterator.Filters.SchDataIteratorFilterOrdinal(TObjectAttribute.eDesignator, Melnotro.Sch.DataModel.Iterator.Filters.SchDataIteratorFilterAbstract.BoolToInt(false)));
            foreach (SchBasicContainer basicContainer in iter)
            {
                // Containers that are not IGraphicalObject are skipped silently, and a disabled
                // child is left out even though the iterator returned it.
                if (basicContainer is IGraphicalObject childGraphicalObj && !childGraphicalObj.GetState_Disabled())
                {
                    this.RelevantObjects.Add(childGraphicalObj);
                }
            }
        }
    }
}
