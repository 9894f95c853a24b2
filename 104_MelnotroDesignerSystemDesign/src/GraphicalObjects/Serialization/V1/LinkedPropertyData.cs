/*
 * Serialized linked-property label, marked LinkedProperty. It holds an offset, a color and a font
 * style id, direct name and value strings alongside name and value paths, and visibility,
 * autoposition and lock flags. It also stores an anchor type, a group, an order and an optional
 * logical-object link.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    [DrawingItemTypeSerialization(DrawingDocumentItemType.LinkedProperty)]
    public class LinkedPropertyData : DrawingDocumentItemData
    {
        public VectorData Offset { get; set; }
        public ColorData Color { get; set; }
        public string DirectName { get; set; }
        public string DirectValue { get; set; }
        public string PropertyValuePath { get; set; }
        public string PropertyNamePath { get; set; }
        public int FontStyleId { get; set; }
        public bool Autoposition { get; set; }
        public bool IsVisible { get; set; }
        public AnchorType AnchorType { get; set; }
        public LinkedPropertyGroupType Group { get; set; }

        public int? LogicalObjectId { get; set; }
        /// <summary>
        /// Order is a plain int, so a record saved without it reads back as zero.
        /// </summary>
        public int Order { get; set; }

        public bool ShowPropertyName { get; set; }
        public bool LockPropertyValue { get; set; }
    }
}
