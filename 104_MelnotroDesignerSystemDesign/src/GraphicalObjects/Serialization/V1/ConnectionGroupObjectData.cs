/*
 * Extends the group record through the local GroupObject alias, so a connection group also carries
 * GroupKey, the shared item fields and Id.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    using GroupObject = GroupObjectData;

    [JsonObject(MemberSerialization.OptOut)]
    [DrawingItemTypeSerialization(DrawingDocumentItemType.ConnectionGroup)]
    public class ConnectionGroupObjectData : GroupObject
    {
        /// <summary>
        /// Module entries are listed by integer id rather than as embedded objects.
        /// </summary>
        public int[] ModuleEntryIds { get; set; }
        public int LineStyleId { get; set; }
        public int DesignatorPointId { get; set; }
        public int? LogicalConnectionId { get; set; }
    }
}
