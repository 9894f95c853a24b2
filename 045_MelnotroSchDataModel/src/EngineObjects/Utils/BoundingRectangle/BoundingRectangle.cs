namespace Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle
{
    using System.Collections.Generic;
    using Basic;
    using SCHInterfaces;

    /// <summary>
    /// Bounding rectangle of an object built from a set of relevant objects: the object itself,
    /// plus whatever the derived classes add; the result encloses their own rectangles.
    /// </summary>
    public abstract class BoundingRectangle
    {
        private IGraphicalObject graphicalObject;

        protected List<IGraphicalObject> RelevantObjects { get; } = new List<IGraphicalObject>();

        protected BoundingRectangle(IGraphicalObject graphicalObject)
        {
            SetState_Object(graphicalObject);
        }

        public void SetState_Object(IGraphicalObject graphicalObj)
        {
            graphicalObject = graphicalObj;
        }

        protected virtual void GetRelevantObjects(IGraphicalObject graphicalObj)
        {
            RelevantObjects.Add(graphicalObj);
        }

        protected virtual TCoordRect GetObjectOwnBoundingRectangle(IGraphicalObject graphicalObj)
        {
            return graphicalObj.GetState_OwnBoundingRectangle();
        }

        /// <summary>
        /// An empty rectangle when there is no object or no relevant object.
        /// </summary>
        public TCoordRect Calculate()
        {
            RelevantObjects.Clear();
            if (graphicalObject == null)
            {
                return default(TCoordRect);
            }
            GetRelevantObjects(graphicalObject);

            var result = default(TCoordRect);
            bool first = true;
            foreach (var obj in RelevantObjects)
            {
                if (obj == null)
                {
                    continue;
                }
                var rect = GetObjectOwnBoundingRectangle(obj);
                result = first ? rect : rect.EnclosingRectangle(result);
                first = false;
            }
            return result;
        }
    }
}

namespace Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle
{
    /// <summary>
    /// Sizes of a rectangle for code that works with bounding rectangles (the same values as
    /// GeometryUtils.Width/Height).
    /// </summary>
    public static class CoordRectExtensions
    {
        public static int Width(this Basic.TCoordRect rect) => System.Math.Abs(rect.Right - rect.Left);

        public static int Height(this Basic.TCoordRect rect) => System.Math.Abs(rect.Top - rect.Bottom);
    }
}
