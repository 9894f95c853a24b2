/*
 * Collects objects for a painting bounding rectangle, keeping the pin, port and comment-thread
 * measuring of BrPainting while replacing its collection step. The list is filled from scratch
 * without calling the base collection. It starts with the object itself, unless that is an
 * embedded sheet or parameter set, then takes each selected directed child. A selected child is
 * added only when it has its own bounding rectangle, but its directed children are added in every
 * case through GetChildren.
 */
namespace Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle
{
     using Melnotro.Sch.DataModel.EngineObjects.Iterator;
    using RT_SchDataModel;
    using Rt_Schematic;
    using SCHInterfaces;

    /// <summary>
    /// This class represents the bounding rectangle for painting selected objects.
    /// It takes into account all objects and all children.
    /// </summary>
    public class BrAllSelectedObjectsAndTheirChildrenForPainting : BrPainting
    {
        public BrAllSelectedObjectsAndTheirChildrenForPainting(IGraphicalObject graphicalObj) : base(graphicalObj)
        {
        }

        protected override void GetRelevantObjects(IGraphicalObject graphicalObj)
        {
            // The list is emptied here because this override replaces the base collection instead
            // of extending it.
            this.RelevantObjects.Clear();
            if ((graphicalObj.GetState_ObjectId() != TObjectId.eSchEmbeddedSheet) && (graphicalObj.GetState_ObjectId() != TObjectId.eParameterSet))
            {
                this.RelevantObjects.Add(graphicalObj);
            }
            var iter = new SchIterator(
                                        graphicalObj.GetSchDataContainer(),
                                        TLookupDepth.eLD_DirectedChildren,
                                        SchDataConsts.SpatialObjectSet);
            iter.AddFilter_CurrentPartPrimitives();
            // This outer pass has no designator filter, so selection alone decides which children
            // are considered; the designator filter applies only inside GetChildren.
            foreach (SchBasicContainer basicContainer in iter)
            {
                if (!(basicContainer is IGraphicalObject childGraphicalObj) || !childGraphicalObj.GetState_Selection())
                {
                    continue;
                }

                if (childGraphicalObj.HasOwnBoundingRectangle())
                {
                    this.RelevantObjects.Add(childGraphicalObj);
                }

                // Called for every selected child whether or not it was added itself, so a child
                // without its own rectangle is represented only by its descendants.
                this.GetChildren(childGraphicalObj);
            }
        }

        private void GetChildren(IGraphicalObject graphicalObj)
        {
            var iter = new SchIterator(
                                        graphicalObj.GetSchDataContainer(),
                                        TLookupDepth.eLD_DirectedChildren,
                                        SchDataConsts.SpatialObjectSet);
            iter.AddFilter_CurrentPartPrimitives();
            iter.AddFilter(new Melnotro.Sch.DataModel.Iterator.Filters.SchDataIteratorFilterOrdinal(TObjectAttribute.eDesignator, Melnotro.Sch.DataModel.Iterator.Filters.SchDataIteratorFilterAbstract.BoolToInt(false)));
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
