/*
 * Default settings for functional blocks: initial size, line style and fill color, each a nested
 * object that stays null when missing from the JSON.
 */
using Newtonsoft.Json;
using RenderingDefaults = Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.RenderingDefaults;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class PrimitiveDefaultFunctionalBlockData
	{
		public SizeData Size { get; set; }

		public LineStyleData LineStyle { get; set; }

		public ColorData FillStyle { get; set; }
	}
}
