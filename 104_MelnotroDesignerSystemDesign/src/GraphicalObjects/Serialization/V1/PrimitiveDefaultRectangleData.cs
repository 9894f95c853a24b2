/*
 * Default settings for rectangles: a fill color, a line style, and arrays of dash-pattern and
 * thickness presets. The fill is a ColorData, not a full fill style.
 */
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class PrimitiveDefaultRectangleData
	{
		public ColorData FillStyle { get; set; }
		public LineStyleData LineStyle { get; set; }
		public LineDashPatternPresetData[] LineDashPatterns { get; set; }
		public LineThicknessPresetData[] LineThicknesses { get; set; }
	}
}
