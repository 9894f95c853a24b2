/*
 * Builds a bounding rectangle from an object's directed children excluding templates. After the
 * base collection, each graphical child is added if it is a current-part primitive, has a spatial
 * type other than eTemplate and matches the designator filter with false.
 */
namespace Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle
{
    using Melnotro.Sch.DataModel.EngineObjects.Iterator;
    using Melnotro.Sch.DataModel.Utils;
    using RT_SchDataModel;
    using Rt_Schematic;
    using SCHInterfaces;

    public class BrNoTemplateNoHiddenParameter : BoundingRectangle
    {
        public BrNoTemplateNoHiddenParameter(IGraphicalObject graphicalObj) : base(graphicalObj)
        {
        }

        protected override void GetRelevantObjects(IGraphicalObject graphicalObj)
        {
            base.GetRelevantObjects(graphicalObj);
            // Rebuilt on every call, unlike the static set in BrNoParameterNoHiddenObject; only
            // eTemplate is removed from the spatial set here.
            TObjectSet filter1 = SchDataConsts.SpatialObjectSet.CreateExcept(new TObjectSet(TObjectId.eTemplate));
            var iter = new SchIterator(
                                        graphicalObj.GetSchDataContainer(),
                                        TLookupDepth.eLD_DirectedChildren,
                                        filter1);
            iter.AddFilter_CurrentPartPrimitives();
            iter.AddFilter(new Melnotro.Sch.DataModel.Iterator.Filters.SchDataIteratorFilterOrdinal(TObjectAttribute.eDesignator, Melnotro.Sch.DataModel.Iterator.Filters.SchDataIteratorFilterAbstract.BoolToInt(false)));
            foreach (SchBasicContainer basicContainer in iter)
            {
                // Non-graphical results are skipped.
                if (basicContainer is IGraphicalObject childGraphicalObj)
                {
                    this.RelevantObjects.Add(childGraphicalObj);
                }
            }
        }
    }
}
