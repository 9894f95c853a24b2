/*
 * Serialized power port, marked PowerPort. It holds a bounding rectangle, an orthogonal rotation,
 * a clipping flag, a line style id, the pin size as a double and a logical-object link.
 */
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    [DrawingItemTypeSerialization(DrawingDocumentItemType.PowerPort)]
    public class PowerPortData : DrawingDocumentItemData
    {
        /// <summary>
        /// LogicalObjectId is nullable, so a port can be saved with no logical object.
        /// </summary>
        public int? LogicalObjectId { get; set; }
        public RectData Rect { get; set; }
        public OrthogonalRotation Rotation { get; set; }
        public bool ClipToBounds { get; set; }
        public int LineStyleId { get; set; }
        public double PinSize { get; set; }
    }
}
