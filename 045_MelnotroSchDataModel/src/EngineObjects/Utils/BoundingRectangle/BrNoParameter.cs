/*
 * Extends the bounding-rectangle base so that the measured objects also include the given object's
 * spatial descendants in its current part, with parameters left out. The base class collects its
 * objects first. Then a filtered iterator walks the object's data container at every depth and
 * adds each graphical result to RelevantObjects.
 */
using Melnotro.Sch.DataModel.EngineObjects.BaseObjects;
using Melnotro.Sch.DataModel.EngineObjects.Iterator;
using Melnotro.Sch.DataModel.Iterator.Filters;
using Melnotro.Sch.DataModel.Utils;
using RT_SchDataModel;
using Rt_Schematic;
using RT_Workspace;
using SCHInterfaces;

namespace Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle
{
    public class BrNoParameter : Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle.BoundingRectangle
    {
        /// <summary>
        /// Built once for the class from the spatial object set minus the parameter id, so the
        /// iterator below never yields parameters.
        /// </summary>
        private static readonly TObjectSet filter = RtSchematicExt.CreateExcept(SchDataConsts.SpatialObjectSet, new TObjectSet(TObjectId.eParameter));

        public BrNoParameter(IGraphicalObject graphicalObject) : base(graphicalObject)
        {
        }

        protected override void GetRelevantObjects(IGraphicalObject graphicalObject)
        {
            base.GetRelevantObjects(graphicalObject);

            var iterator = new SchIterator(graphicalObject.GetSchDataContainer(),
                TLookupDepth.eLookupDepth_All, filter);
            iterator.AddFilter_CurrentPartPrimitives();
            foreach (SchBasicContainer basicObject in iterator)
            {
                // Items that do not implement IGraphicalObject are passed over and not added.
                if (basicObject is IGraphicalObject childObject)
                    RelevantObjects.Add(childObject);
            }
        }
    }
}
