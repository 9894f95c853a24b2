/*
 * Serialized page: size, margin, sizing mode, template and standard size names, zone counts and
 * visibility, and its items.
 */
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    public class PageData : BaseObjectData
    {
        public SizeData Size { get; set; }

        public MarginData Margin { get; set; }

        public PageSizingMode SheetSizingMode { get; set; }

        public string TemplateFileName { get; set; }

        public string StandardSizeName { get; set; }


        public int HorizontalZoneCount { get; set; }

        public int VerticalZoneCount { get; set; }

        public bool ShowZones { get; set; }

        /// <summary>
        /// Declared as the abstract DrawingDocumentItemData, so reading the items back needs type
        /// information to pick each concrete record class.
        /// </summary>
        public DrawingDocumentItemData[] Items { get; set; }
    }
}
