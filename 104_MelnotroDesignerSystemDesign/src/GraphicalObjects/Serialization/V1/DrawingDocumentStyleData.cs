/*
 * Holds the document's style tables as arrays of line, font, fill and arrow styles. An array
 * absent from the JSON stays null rather than empty.
 */
using Newtonsoft.Json;
using RenderingDefaults = Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.RenderingDefaults;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class DrawingDocumentStyleData
	{
		public LineStyleData[] LineStyles { get; set; }

		public FontStyleData[] FontStyles { get; set; }

		public FillStyleData[] FillStyles { get; set; }

		public ArrowStyleData[] ArrowStyles { get; set; }
	}
}
