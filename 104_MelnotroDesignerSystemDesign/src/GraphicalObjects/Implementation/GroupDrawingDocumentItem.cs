/*
 * Group item whose members are not its Children but the page items whose group behaviour reports
 * the same Key. Its bounds are the union of the members' bounds, recomputed on every call.
 */
namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours;
    using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
    using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

    public class GroupDrawingDocumentItem : ItemsHostDrawingDocumentItem, IGroupObject
    {
        public GroupDrawingDocumentItem(int id, string key)
            : base(id)
        {
            this.Key = key;
        }

        public IEnumerable<object> Items
        {
            get
            {
                var page = this.Page;
                var itemIdentifier = page?.Items;
                // Returns null when there is no page. Items without a GroupObjectBehaviour give a
                // null identifier, so they are excluded unless Key is null.
                return itemIdentifier?.Where(item => item.GetBehaviour<GroupObjectBehaviour>()?.GroupIdentifier() == this.Key);
            }
        }

        public override DrawingDocumentItemType ItemType => DrawingDocumentItemType.ItemsGroup;

        public string Key { get; }

        public override DrawingDocumentItem CloneToDocument(DrawingDocument document)
        {
            return new GroupDrawingDocumentItem(document.GenItemId(), this.Key);
        }

        public override Rect GetBounds()
        {
            // Cast throws if a member is not a DrawingDocumentItem. Example: (0,0,10,10) and
            // (20,5,5,5) unite to (0,0,25,10).
            var rects = this.Items?.Cast<DrawingDocumentItem>().Select(item => item.GetBounds()).ToArray();
            if (rects != null && rects.Length > 0)
            {
                var rect = rects[0];
                for (int index = 1; index < rects.Length; index++)
                {
                    rect = Rect.Union(rect, rects[index]);
                }

                return rect;
            }

            // With no page or no members, a 1-by-1 rectangle at the origin is returned instead of
            // Rect.Empty.
            return new Rect(0, 0, 1, 1);
        }
    }
}
