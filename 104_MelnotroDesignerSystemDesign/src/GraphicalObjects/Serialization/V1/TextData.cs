/*
 * Serialized text box, marked Text. It holds a rectangle, the text, horizontal and vertical
 * alignment, a rotation, a font style id with a use-document-font flag, a clipping flag and a
 * color.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    [DrawingItemTypeSerialization(DrawingDocumentItemType.Text)]
    public class TextData : DrawingDocumentItemData
    {
        public RectData Rect { get; set; }
        public string Text { get; set; }
        public bool UseDocumentFont { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }
        /// <summary>
        /// The OrthogonalRotation type is named in full here, while the picture and power port
        /// records import the same type with a using directive.
        /// </summary>
        public Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board.OrthogonalRotation Rotation { get; set; }
        public int FontStyleId { get; set; }
        public bool ClipToBounds { get; set; }
        public ColorData Color { get; set; }
    }
}
