/*
 * Serialized functional block, marked with the FunctionalBlock item type. It holds an optional
 * logical-object link, a size and an offset vector, and line and fill style ids.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    [DrawingItemTypeSerialization(DrawingDocumentItemType.FunctionalBlock)]
    public class FunctionalBlockData : DrawingDocumentItemData
    {
        public int? LogicalObjectId { get; set; }
        public SizeData Size { get; set; }
        public VectorData Offset { get; set; }
        public int LineStyleId { get; set; }
        public int FillStyleId { get; set; }
    }
}
