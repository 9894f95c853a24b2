/*
 * Fields shared by all item records: a template-origin flag, WinForms anchor flags, an optional
 * parent id and an optional selectable flag.
 */
using System.Windows.Forms;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    public abstract class DrawingDocumentItemData : BaseObjectData
    {
        public bool OriginatedFromTemplate { get; set; }

        public AnchorStyles Anchor { get; set; }

        public int? ParentId { get; set; }

        public bool? Selectable { get; set; }
    }
}
