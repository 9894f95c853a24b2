/*
 * Serialized connection point: a page position and a direction vector, the connection kind and a
 * line style id, plus optional pin and logical-object links.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    [DrawingItemTypeSerialization(DrawingDocumentItemType.ConnectionPoint)]
    public class ConnectionPointDocumentData : DrawingDocumentItemData
    {
        public PointData Position { get; set; }

        public VectorData Direction { get; set; }

        /// <summary>
        /// PinId and LogicalObjectId are nullable. A point can be saved without either link, and a
        /// value missing from the JSON leaves it null.
        /// </summary>
        public int? PinId { get; set; }

        public ConnectionDrawingItemTypes ConnectionItemType { get; set; }

        public int LineStyleId { get; set; }

        public int? LogicalObjectId { get; set; }
    }
}
