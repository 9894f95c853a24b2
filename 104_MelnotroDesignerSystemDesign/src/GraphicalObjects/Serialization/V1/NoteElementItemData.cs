/*
 * One note element: a string id, its text and a reference border style, all stored as given.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
    [JsonObject(MemberSerialization.OptOut)]
    public class NoteElementItemData
    {
        public string Id { get; set; }
        public string Text { get; set; }
        public ReferenceBorderStyle BorderStyle { get; set; }
    }
}
