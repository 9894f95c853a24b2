/*
 * Default settings for new lines: a line style plus arrays of dash-pattern and thickness presets,
 * with no fill property.
 */
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class PrimitiveDefaultLineData
	{
		public LineStyleData LineStyle { get; set; }
		public LineDashPatternPresetData[] LineDashPatterns { get; set; }
		public LineThicknessPresetData[] LineThicknesses { get; set; }
	}
}
