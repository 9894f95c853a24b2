/*
 * Stores a circle item as a center point and a radius. Line and fill appearance are referenced by
 * integer style ids, and the class is marked with the Circle item type.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    [DrawingItemTypeSerialization(DrawingDocumentItemType.Circle)]
    public class CircleDocumentItemData : DrawingDocumentItemData
    {
        public PointData Center { get; set; }
        public double Radius { get; set; }
        public int LineStyleId { get; set; }
        public int FillStyleId { get; set; }
    }
}
