/*
 * One callout source in V1 JSON. It holds a source type, a reference border style, custom text and
 * a note element string id, each stored as given.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    public class CalloutSourceData
    {
        public CalloutSourceType SourceType { get; set; }

        public ReferenceBorderStyle BorderStyle { get; set; }
        public string CustomText { get; set; }
        public string NoteElementId { get; set; }
    }
}
