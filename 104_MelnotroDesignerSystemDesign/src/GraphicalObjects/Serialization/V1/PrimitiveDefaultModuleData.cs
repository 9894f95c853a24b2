/*
 * Default settings for modules: designator and title label sources, a flag to use the document
 * font, a border line style, a fill color and an initial size.
 */
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class PrimitiveDefaultModuleData
	{
		public PrimitiveDefaultLinkedPropertySourceData Designator { get; set; }

		public PrimitiveDefaultLinkedPropertySourceData Title { get; set; }

		public bool UseDocumentFont { get; set; }

		public LineStyleData BorderStyle { get; set; }

		public ColorData FillStyle { get; set; }

		public SizeData Size { get; set; }
	}
}
