/*
 * Chooses which item an edit acts on for connections: either the whole connection group or the
 * connection's branch item. Items that are not connections give null.
 */
using System.Collections.Generic;
using System.Linq;

using Melnotro.Designer.SystemDesign.GraphicalObjects.Editing;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.Rules
{
    public class EditorGetConnectionRootRule : EditorGetRootRule
    {
        public override DrawingDocumentItem GetRoot(DrawingDocumentItem item, IEnumerable<DrawingDocumentItem> items)
        {
            var connectionItem = item as ConnectionDocumentItemBase;
            if (connectionItem == null)
            {
                return null;
            }

            // The group is chosen when the collection holds another connection of the same group
            // on a different branch, or when the group has exactly two module entries.
            if (items.OfType<ConnectionDocumentItemBase>().Any(ci =>
                ci.ConnectionGroup == connectionItem.ConnectionGroup &&
                item != ci && connectionItem.BranchItem != ci.BranchItem) ||
                connectionItem.ConnectionGroup.ModuleEntries.Count == 2)
            {
                return connectionItem.ConnectionGroup;
            }

            // Otherwise only the branch the connection belongs to is edited.
            return connectionItem.BranchItem;
        }
    }
}
