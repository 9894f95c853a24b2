/*
 * Builds a string key for a drawing item. Items of the three connection kinds are keyed by their
 * connection group's ConnectionType, passed through CollectionHelper.GetDescription. Every other
 * item is keyed by the name of its ItemType enum member.
 */
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers
{
    public static class AdesHelpIdHelper
    {
        /// <summary>
        /// Membership in this array selects the connection-group branch below.
        /// </summary>
        static readonly DrawingDocumentItemType[] ConnectionItemTypes = 
            {DrawingDocumentItemType.Connection, DrawingDocumentItemType.ConnectionGroup, DrawingDocumentItemType.ConnectionPoint};
        public static string GetSubItemKeyByItemType(DrawingDocumentItem item)
        {
            if (ConnectionItemTypes.Contains(item.ItemType))
            {
                ConnectionGroupDrawingDocumentItem connectionGroupDrawingDocumentItem;
                // Connection and ConnectionPoint items must be ConnectionDocumentItemBase and take
                // their group from it, while a ConnectionGroup item is its own group; any other
                // runtime type makes the cast throw InvalidCastException.
                if (item.ItemType == DrawingDocumentItemType.Connection ||
                    item.ItemType == DrawingDocumentItemType.ConnectionPoint)
                {
                    connectionGroupDrawingDocumentItem = ((ConnectionDocumentItemBase)item).ConnectionGroup;
                }
                else
                {
                    connectionGroupDrawingDocumentItem = (ConnectionGroupDrawingDocumentItem) item;
                }
                return CollectionHelper.GetDescription(connectionGroupDrawingDocumentItem.ConnectionType);
            }
            return item.ItemType.ToString();
        }
    }
}
