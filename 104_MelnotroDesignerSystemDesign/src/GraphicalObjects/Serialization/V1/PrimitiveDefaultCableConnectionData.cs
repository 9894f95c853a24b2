/*
 * Default settings for cable connections: a designator label source and a line style, both written
 * by opt-out serialization.
 */
using Newtonsoft.Json;
using RenderingDefaults = Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.RenderingDefaults;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class PrimitiveDefaultCableConnectionData
	{
		public PrimitiveDefaultLinkedPropertySourceData Designator { get; set; }

		public LineStyleData LineStyle { get; set; }
	}
}
