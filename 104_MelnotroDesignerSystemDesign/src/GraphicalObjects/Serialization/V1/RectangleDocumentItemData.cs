/*
 * Stores a rectangle item as one RectData plus line and fill style ids. Of the item records in
 * this folder, it is the only internal one.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    [DrawingItemTypeSerialization(DrawingDocumentItemType.Rectangle)]
    internal class RectangleDocumentItemData : DrawingDocumentItemData
    {
        public RectData Rect { get; set; }
        public int LineStyleId { get; set; }
        public int FillStyleId { get; set; }
    }
}
