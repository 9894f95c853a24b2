/*
 * A drawing item fixed to the polyline type that also keeps an ordered list of vertices; CopyFrom
 * and Clone copy that list along with the base fields.
 */
using System.Collections.Generic;
using Rt_Comments.Interfaces;
using System.Drawing;

namespace Melnotro.Comments.Contracts.Model
{
    public class PolylineDrawingItem : DrawingItem
    {
        private readonly List<Point> vertices = new List<Point>();

        public PolylineDrawingItem() : base(TDrawingItemType.eDrawingItemType_Polyline)
        {
        }


        /// <summary>
        /// The this() call sets the polyline type before the vertices are appended; a null sequence
        /// makes AddRange throw ArgumentNullException.
        /// </summary>
        public PolylineDrawingItem(IEnumerable<Point> vertices):this()
        {
            this.vertices.AddRange(vertices);
        }

        public IReadOnlyList<Point> Vertices
        {
            get { return vertices; }
        }

        public void AddVertex(Point point)
        {
            vertices.Add(point);
        }

        public override void CopyFrom(BaseCommentObject source)
        {
            base.CopyFrom(source);
            PolylineDrawingItem other = (PolylineDrawingItem) source;
            vertices.Clear();
            // Point is a struct, so the copied vertices are independent values and do not follow
            // later changes to the source's list.
            vertices.AddRange(other.vertices);
        }

        public override BaseCommentObject Clone()
        {
           PolylineDrawingItem newDrawingItem = new PolylineDrawingItem();
           newDrawingItem.CopyFrom(this);
           return newDrawingItem;
        }
    }
}
