/*
 * Serialized connection item holding the two end item ids, a line style id and the connection
 * kind.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    [DrawingItemTypeSerialization(DrawingDocumentItemType.Connection)]
    public class ConnectionDocumentItemData : DrawingDocumentItemData
    {
        /// <summary>
        /// Both end ids are nullable, so an end can be saved with no item at all. The plain-int
        /// LineStyleId always has a value, which is zero by default.
        /// </summary>
        public int? EndItemId1 { get; set; }
        public int? EndItemId2 { get; set; }
        public int LineStyleId { get; set; }
        public ConnectionDrawingItemTypes ConnectionItemType { get; set; }
    }
}
