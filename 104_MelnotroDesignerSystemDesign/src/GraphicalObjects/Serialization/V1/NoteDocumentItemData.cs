/*
 * Serialized note item: a start point, a width and spacing, a title with a visibility flag, a list
 * of elements, and text colors for the title and the elements. Fonts are kept twice, as
 * FontStyleData values and as integer style ids, and the title and the elements each also have a
 * use-document-font flag.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Note;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Newtonsoft.Json;
using System.Windows;
using Melnotro.Designer.SystemDesign.Services.Serialization.SerializationBinders;
using FontStyle = System.Drawing.FontStyle;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    [DrawingItemTypeSerialization(DrawingDocumentItemType.Note)]
    public class NoteDocumentItemData : DrawingDocumentItemData
    {
        public PointData StartPoint { get; set; }
        public FontStyleData TitleFont { get; set; }
        public FontStyleData ElementFont { get; set; }
        public double Width { get; set; }
        public double VerticalSpacing { get; set; }
        public double HorizontalSpacing { get; set; }
        public string Title { get; set; }
        public bool TitleVisible { get; set; }

        public int TitleFontStyleId { get; set; }

        public int ElementFontStyleId { get; set; }

        /// <summary>
        /// Newtonsoft writes and reads JSON arrays in order, so the elements keep their sequence.
        /// </summary>
        public NoteElementItemData[] Elements { get; set; }

        public bool UseDocumentFontForTitle { get; set; }

        public bool UseDocumentFontForElements { get; set; }

        public ColorData TitleTextColor { get; set; }

        public ColorData ElementTextColor { get; set; }
    }
}
