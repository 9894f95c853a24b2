/*
 * Default settings for power ports: a designator label source and a line style, the same pair the
 * connection defaults carry.
 */
using Newtonsoft.Json;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class PrimitiveDefaultPowerPortData
	{
		public PrimitiveDefaultLinkedPropertySourceData Designator { get; set; }
		public LineStyleData LineStyle { get; set; }
	}
}
