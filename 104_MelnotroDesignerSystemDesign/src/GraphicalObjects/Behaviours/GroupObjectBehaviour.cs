/*
 * Marks a drawing item as a member of a named group whose identifier is computed on demand.
 * GroupHostObjectBehaviour groups page items by GroupName and then by the result of
 * GroupIdentifier, and reports ItemType for each identifier.
 */
using System;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours
{
    public class GroupObjectBehaviour : IBehaviour
    {
        public GroupObjectBehaviour(Func<string> groupIdentifier, string groupName, DrawingDocumentItemType itemType)
        {
            ItemType = itemType;
            GroupIdentifier = groupIdentifier;
            GroupName = groupName;
        }
        public DrawingDocumentItem Container { get; private set; }
        /// <summary>
        /// A delegate, so the identifier is evaluated afresh each time it is read and may change as
        /// the item changes.
        /// </summary>
        public Func<string> GroupIdentifier { get; }

        public string GroupName { get; }

        public IGroupObject GroupObject { get; set; }

        public DrawingDocumentItemType ItemType { get; }

        public void InitializeContainer(DrawingDocumentItem container)
        {
            Container = container;
        }
    }
}
