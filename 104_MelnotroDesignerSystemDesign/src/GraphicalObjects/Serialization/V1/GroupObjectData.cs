/*
 * Record for an item group, marked ItemsGroup. It adds only a string GroupKey to the shared item
 * fields, and ConnectionGroupObjectData derives from it.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    [DrawingItemTypeSerialization(DrawingDocumentItemType.ItemsGroup)]
    public class GroupObjectData : DrawingDocumentItemData
    {
        public string GroupKey { get; set; }
    }
}
