/*
 * Default settings for regions, field for field the same as the rectangle defaults: a fill color,
 * a line style and the two preset arrays.
 */
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class PrimitiveDefaultRegionData 
	{
		public ColorData FillStyle { get; set; }
		public LineStyleData LineStyle { get; set; }
		public LineDashPatternPresetData[] LineDashPatterns { get; set; }
		public LineThicknessPresetData[] LineThicknesses { get; set; }
	}
}
