/*
 * Stores a straight line as start and end points plus one style id. The field is named StyleId
 * here, not LineStyleId as in the other item records.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    [DrawingItemTypeSerialization(DrawingDocumentItemType.Line)]
    public class LineDocumentItemData : DrawingDocumentItemData
    {
        public PointData StartPoint { get; set; }

        public PointData EndPoint { get; set; }
        public int StyleId { get; set; }
    }
}
