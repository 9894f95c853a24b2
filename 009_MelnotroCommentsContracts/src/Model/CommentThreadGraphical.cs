/*
 * A comment thread tied to a graphical area. It adds an object id, an area rectangle and a text
 * rectangle held as left/top/right/bottom integers, and an ordered list of drawing items.
 * CreateNew returns a fresh graphical thread with a new Guid and local-time timestamps. CopyFrom
 * and Clone extend the base thread copy with these fields.
 */
using System.Collections.Generic;
using Rt_Comments.Interfaces;
using System;

namespace Melnotro.Comments.Contracts.Model
{
    public class CommentThreadGraphical : CommentThread
    {
        private readonly List<DrawingItem> drawingItems = new List<DrawingItem>();

        public CommentThreadGraphical()
        {
        }

        public static CommentThreadGraphical CreateNew()
        {
            // CreatedAt and ModifiedAt come from two separate DateTime.Now reads, so they can
            // differ slightly.
            return new CommentThreadGraphical
            {
                Guid = System.Guid.NewGuid().ToString(),
                Kind = TCommentThreadKind.eThreadKind_Graphical,
                IsNew = true,
                Number = "#",
                Status = 1,
                CreatedAt = DateTime.Now,
                ModifiedAt = DateTime.Now
            };

        }

        public string ObjectUniqueId { get; set; }

        public int AreaLeft  { get; set; }

        public int AreaTop { get; set; }

        public int AreaRight { get; set; }

        public int AreaBottom { get; set; }

        public int TextLeft { get; set; }

        public int TextTop { get; set; }

        public int TextRight { get; set; }

        public int TextBottom { get; set; }

        public IReadOnlyList<DrawingItem> DrawingItems => drawingItems;

        public void AddDrawingItem(DrawingItem item)
        {
            drawingItems.Add(item);
        }

        public void RemoveDrawingItem(int index)
        {
            // An index outside 0 to Count-1 throws ArgumentOutOfRangeException.
            drawingItems.RemoveAt(index);
        }

        public void RemoveDrawingItems()
        {
            drawingItems.Clear();
        }

        public override void CopyFrom(BaseCommentObject source)
        {
            base.CopyFrom(source);
            CommentThreadGraphical other = (CommentThreadGraphical)source;
            ObjectUniqueId = other.ObjectUniqueId;
            AreaLeft = other.AreaLeft;
            AreaTop = other.AreaTop;
            AreaRight = other.AreaRight;
            AreaBottom = other.AreaBottom;

            TextLeft = other.TextLeft;
            TextTop = other.TextTop;
            TextRight = other.TextRight;
            TextBottom = other.TextBottom;
            drawingItems.Clear();
            // The list itself is copied, but its DrawingItem objects are shared, so changing an
            // item through one thread changes it in the other.
            drawingItems.AddRange(other.drawingItems);
        }

        public override BaseCommentObject Clone()
        {
            CommentThreadGraphical newComment = new CommentThreadGraphical();
            newComment.CopyFrom(this);

            return newComment;
        }
    }
}
