/*
 * Default settings for new arcs: a line style plus arrays of dash-pattern presets and thickness
 * presets stored with it.
 */
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class PrimitiveDefaultArcData
	{
		public LineStyleData LineStyle { get; set; }
		public LineDashPatternPresetData[] LineDashPatterns { get; set; }
		public LineThicknessPresetData[] LineThicknesses { get; set; }
	}
}
