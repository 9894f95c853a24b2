using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Infrastructure.Messaging.Interfaces;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Messages
{
    /// <summary>
    /// Asks a host on the given document page to add an item to a group, or remove it, identified
    /// by key and name.
    /// </summary>
    public class GroupHostObjectMessage : IMessage
    {
        /// <summary>
        /// IsAdd selects between adding and removing; the same message type serves both directions.
        /// </summary>
        public GroupHostObjectMessage(object sender, DrawingDocument targetDocument, DrawingDocumentPage targetPage, bool isAdd, string groupKey, string groupName, DrawingDocumentItemType itemType)
        {
            this.TargetDocument = targetDocument;
            this.TargetPage = targetPage;

            this.Sender = sender;
            this.IsAdd = isAdd;
            this.GroupKey = groupKey;
            this.GroupName = groupName;

            // The type of the item that raised the message, so receivers can filter by item kind.
            this.ItemType = itemType;
        }

        /// <summary>
        /// Gets the value indicating type of item that fires this message.
        /// </summary>
        public DrawingDocumentItemType ItemType { get; }

        /// <summary>
        /// Gets the group name.
        /// </summary>
        public string GroupName { get; }

        /// <summary>
        /// Gets the name of the host which will be group a key.
        /// </summary>
        public string GroupKey { get; }

        /// <summary>
        /// Gets the value indicating that host should add or remove item.
        /// </summary>
        public bool IsAdd { get; }

        /// <summary>
        /// Gets the <see cref="object"/> that sent message.
        /// </summary>
        public object Sender { get; }

        /// <summary>
        /// Gets the document on which items transaction is executed.
        /// </summary>
        public DrawingDocument TargetDocument { get; }

        /// <summary>
        /// Gets the page on which items transaction will be executed.
        /// </summary>
        public DrawingDocumentPage TargetPage { get; }
    }
}
