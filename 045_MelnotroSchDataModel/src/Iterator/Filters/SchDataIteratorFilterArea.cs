/*
 * Passes an object when the bounding rectangle of its graphical owner touches a fixed rectangle
 * set at construction; an object whose owner is not an IGraphicalObject fails.
 */
using Melnotro.Sch.DataModel.EngineObjects.Utils;
using Melnotro.Sch.DataModel.EngineObjects.Utils.BoundingRectangle;
using Melnotro.Sch.DataModel.Objects;
using Basic;

namespace Melnotro.Sch.DataModel.Iterator.Filters
{
	public class SchDataIteratorFilterArea : SchDataIteratorFilterBase
	{
		private readonly TCoordRect filteredRect;

		public SchDataIteratorFilterArea(int x1, int y1, int x2, int y2)
		{
			// The corners are stored exactly as given, and nothing swaps them so that x1 is below
			// x2.
			filteredRect.x1 = x1;
			filteredRect.y1 = y1;
			filteredRect.x2 = x2;
			filteredRect.y2 = y2;
		}

		public override bool ObjectPassFilter(SchDataObject obj)
		{
			if (!(obj.Owner is SCHInterfaces.IGraphicalObject graphicalObject))
			{
				return false;
			}
			BrNonAccessibleChildren brNonAccessibleChildren = new BrNonAccessibleChildren(graphicalObject);
			return GeometryUtils.RectTouchRect(brNonAccessibleChildren.Calculate(), filteredRect);
		}
	}
}
