/*
 * Builds a bounding rectangle from an object's children while leaving parameters, designators and
 * hidden pins out. After the base collection, graphical children at eLD_Children depth are added
 * when their type is in the filtered set, they are current-part primitives and the designator
 * attribute matches false.
 */
namespace Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle
{
    using Melnotro.Sch.DataModel.EngineObjects.Iterator;
    using Melnotro.Sch.DataModel.Utils;
    using RT_SchDataModel;
    using Rt_Schematic;
    using SCHInterfaces;

    public class BrNoParameterNoHiddenObject : BoundingRectangle
    {
        /// <summary>
        /// Static, so the spatial set minus these three object types is built once and shared by
        /// every instance.
        /// </summary>
        private static readonly TObjectSet filter = SchDataConsts.SpatialObjectSet.CreateExcept(new TObjectSet(TObjectId.eParameter,
                                                              TObjectId.eDesignator,
                                                              TObjectId.eSchHiddenPin));

        public BrNoParameterNoHiddenObject(IGraphicalObject graphicalObject) : base(graphicalObject)
        {
        }

        protected override void GetRelevantObjects(IGraphicalObject graphicalObject)
        {
            base.GetRelevantObjects(graphicalObject);
            var iter = new SchIterator(
                                        graphicalObject.GetSchDataContainer(),
                                        TLookupDepth.eLD_Children,
                                        filter);
            iter.AddFilter_CurrentPartPrimitives();
            iter.AddFilter(new Melnotro.Sch.DataModel.Iterator.Filters.SchDataIteratorFilterOrdinal(TObjectAttribute.eDesignator, Melnotro.Sch.DataModel.Iterator.Filters.SchDataIteratorFilterAbstract.BoolToInt(false)));
            foreach (SchBasicContainer basicContainer in iter)
            {
                // Containers that are not graphical objects are skipped.
                if (basicContainer is IGraphicalObject childGraphicalObj)
                {
                    this.RelevantObjects.Add(childGraphicalObj);
                }
            }
        }
    }
}
