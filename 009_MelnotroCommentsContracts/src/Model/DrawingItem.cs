/*
 * One drawn shape on a comment: its item type, colour, line size and bounding area, copied field
 * by field by CopyFrom and Clone.
 */
using Rt_Comments.Interfaces;
using System.Drawing;

namespace Melnotro.Comments.Contracts.Model
{
    public class DrawingItem: BaseCommentObject
    {
        public DrawingItem(TDrawingItemType itemType)
        {
            ItemType = itemType;
        }

        public TDrawingItemType ItemType { get; set; }

        public Color Color { get; set; }

        public TDrawingLineSize LineSize { get; set; }

        public int AreaTop { get; set; }

        public int AreaLeft { get; set; }

        public int AreaBottom { get; set; }

        public int AreaRight { get; set; }

        public override void CopyFrom(BaseCommentObject source)
        {
            base.CopyFrom(source);
            // The cast throws InvalidCastException for a source that is not a DrawingItem; a
            // subclass instance is accepted, and only these base fields are taken.
            DrawingItem other = (DrawingItem) source;
            ItemType = other.ItemType;
            Color = other.Color;
            LineSize = other.LineSize;
            AreaTop = other.AreaTop;
            AreaLeft = other.AreaLeft;
            AreaBottom = other.AreaBottom;
            AreaRight = other.AreaRight;
        }
        public override BaseCommentObject Clone()
        {
            // ItemType goes to the constructor and is then set again by CopyFrom; the polyline
            // subclass overrides Clone so that its copy keeps its own type.
            DrawingItem newDrawingItem = new DrawingItem(ItemType);
            newDrawingItem.CopyFrom(this);
            return newDrawingItem;
        }
    }
}
