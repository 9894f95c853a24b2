/*
 * Orders items for deletion so that connection points come before all other items, and among
 * connection points closed ends come first.
 */
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;

namespace Melnotro.Designer.SystemDesign.Implementation.Extensions.Comparers
{
    public class DeleteItemsComparer:IComparer<DrawingDocumentItem>
    {
        public int Compare(DrawingDocumentItem x, DrawingDocumentItem y)
        {
            // The same reference compares equal, and so do two non-connection items or two open
            // ends; the sorting algorithm decides the relative order of those pairs.
            if (x == y)
            {
                return 0;
            }
            var v1 = x as ConnectionPointDocumentItem;
            var v2 = y as ConnectionPointDocumentItem;
            if (v1 != null && v2 != null)
            {
                // When both are closed ends, they are reported as equal.
                if (v1.IsClosedEnd)
                {
                    return v2.IsClosedEnd ? 0 : -1;
                }
                if (v2.IsClosedEnd)
                {
                    return 1;
                }
                return 0;
            }
            if (v1 != null)
            {
                return -1;
            }
            if (v2 != null)
            {
                return 1;
            }
            return 0;
        }
    }
}
