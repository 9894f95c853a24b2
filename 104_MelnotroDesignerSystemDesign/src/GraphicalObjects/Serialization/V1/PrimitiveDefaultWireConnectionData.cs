/*
 * Default settings for wire connections: a designator label source and a line style, matching the
 * cable and harness connection defaults.
 */
using Newtonsoft.Json;
using RenderingDefaults = Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.RenderingDefaults;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class PrimitiveDefaultWireConnectionData
	{
		public PrimitiveDefaultLinkedPropertySourceData Designator { get; set; }

		public LineStyleData LineStyle { get; set; }
	}
}
