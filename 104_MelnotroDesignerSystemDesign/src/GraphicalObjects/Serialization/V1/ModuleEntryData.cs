/*
 * Serialized module entry, marked ModuleEntry. It holds an offset vector, an optional
 * logical-object link, line and fill style ids and a Dock value.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    [DrawingItemTypeSerialization(DrawingDocumentItemType.ModuleEntry)]
    public class ModuleEntryData : DrawingDocumentItemData
    {
        public VectorData Offset { get; set; }
        public int? LogicalObjectId { get; set; }
        public int LineStyleId { get; set; }
        public int FillStyleId { get; set; }
        public Dock DockType { get; set; }
    }
}
