/*
 * Stores a picture item as a rectangle, an orthogonal rotation, an aspect-ratio flag and raw
 * bitmap bytes.
 */
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    [DrawingItemTypeSerialization(DrawingDocumentItemType.Picture)]
    public class PictureDocumentItemData : DrawingDocumentItemData
    {
        public RectData Rect { get; set; }
        public OrthogonalRotation Rotation { get; set; }
        public bool MaintainAspectRatio { get; set; }
        /// <summary>
        /// Newtonsoft writes a byte array as one base64 string, so the image takes about a third
        /// more space in the JSON.
        /// </summary>
        public byte[] Bitmap { get; set; }
    }
}
