/*
 * Stores a module item as a rectangle with line and fill style ids, a rotation point index and an
 * optional logical-object link.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    [DrawingItemTypeSerialization(DrawingDocumentItemType.Module)]
    public class ModuleData : DrawingDocumentItemData
    {
        public int? LogicalObjectId { get; set; }
        public RectData Rect { get; set; }
        public int LineStyleId { get; set; }
        public int FillStyleId { get; set; }
        public int RotationPointIndex { get; set; }
    }
}
