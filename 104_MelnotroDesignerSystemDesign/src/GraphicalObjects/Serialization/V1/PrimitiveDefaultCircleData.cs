/*
 * Default settings for new circles: a line style, dash-pattern and thickness preset arrays, and a
 * fill stored as a plain ColorData rather than a FillStyleData.
 */
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class PrimitiveDefaultCircleData
	{
		public LineStyleData LineStyle { get; set; }
		public LineDashPatternPresetData[] LineDashPatterns { get; set; }
		public LineThicknessPresetData[] LineThicknesses { get; set; }
		public ColorData FillStyle { get; set; }
	}
}
