/*
 * Decides whether a connection item joins or leaves the selection together with another connection
 * item. Pairs where either item is not a connection, or where the originating item is an open or
 * closed end point, are never grouped. Items in a different connection group are not grouped
 * either. When a branch start that has other module entries is being selected, only items on the
 * same branch are selected. Otherwise the result simply follows isSelected.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours
{
    public class ConnectionSelectionBehavior : GroupSelectionBehavior
    {
        public ConnectionSelectionBehavior() : base(IsSelectionGroup)
        {
        }

        private static GroupSelectionResult IsSelectionGroup(DrawingDocumentItem original, DrawingDocumentItem item, bool isSelected)
        {
            if (!(original is ConnectionDocumentItemBase) || !(item is ConnectionDocumentItemBase))
            {
                return GroupSelectionResult.NotInGroup;
            }

            var originalConnection = (ConnectionDocumentItemBase)original;
            if (originalConnection is ConnectionPointDocumentItem)
            {
                var originCp = (ConnectionPointDocumentItem) originalConnection;
                // End points stay individually selectable: they never pull other items of their
                // connection with them.
                if (originCp.IsClosedEnd || originCp.IsOpenEnd)
                {
                    return GroupSelectionResult.NotInGroup;
                }
            }

            var itemConnection = (ConnectionDocumentItemBase) item;
            if (originalConnection.ConnectionGroup != itemConnection.ConnectionGroup)
            {
                return GroupSelectionResult.NotInGroup;
            }

            // Applies only while selecting. For example, selecting the start of a branch selects
            // items on that branch and marks items on other branches Unselected. Deselecting falls
            // through to the plain isSelected result below.
            if ((originalConnection.IsStartOfConnectionBranch() && originalConnection.HasModuleEntriesExceptThis()) & isSelected)
            {
                // Check if itemConnection is part of originalConnection's branch
                if (!GraphicConnectionHelper.IsBranchSame(originalConnection, itemConnection))
                {                    
                    return GroupSelectionResult.Unselected;
                }

                return GroupSelectionResult.Selected;
            }

            if (!isSelected)
            {            
                return GroupSelectionResult.Unselected;
            }

            return GroupSelectionResult.Selected;
        }        
    }
}
