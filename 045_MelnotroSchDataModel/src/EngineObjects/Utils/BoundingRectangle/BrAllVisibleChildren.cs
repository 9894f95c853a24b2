/*
 * Collects an object's extent from its directed children. After the base collection, every
 * graphical child among spatial types that is a current-part primitive and matches the designator
 * filter with false is added. Update lets one instance be reused for another object.
 */
namespace Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle
{
    using Melnotro.Sch.DataModel.EngineObjects.Iterator;
    using RT_SchDataModel;
    using Rt_Schematic;
    using SCHInterfaces;

    /// <summary>
    /// This class represents the bounding rectangle for the object using all objects.
    /// </summary>
    public class BrAllVisibleChildren : BoundingRectangle
    {
        public BrAllVisibleChildren(IGraphicalObject graphicalObj) : base(graphicalObj)
        {
        }

        public void Update(IGraphicalObject graphicalObj)
        {
            // The null-conditional call tolerates a list that does not exist yet; clearing before
            // SetState_Object drops the children collected for the previous object.
            this.RelevantObjects?.Clear();
            this.SetState_Object(graphicalObj);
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
                // Non-graphical containers returned by the iterator are skipped.
                if (basicContainer is IGraphicalObject childGraphicalObj)
                {
                    this.RelevantObjects.Add(childGraphicalObj);
                }
            }
        }
    }
}
