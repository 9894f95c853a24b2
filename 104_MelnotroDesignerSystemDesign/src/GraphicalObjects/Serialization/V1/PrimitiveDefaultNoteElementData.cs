/*
 * One default note element: an integer identity, number text, body text and a border style kept as
 * a plain int.
 */
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class PrimitiveDefaultNoteElementData
	{
		public int Identity { get; set; }
		public string Number { get; set; }
		public string Text { get; set; }
		public int BorderStyle { get; set; }
	}
}
