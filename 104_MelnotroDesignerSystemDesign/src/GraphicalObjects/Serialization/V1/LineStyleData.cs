/*
 * Serializable line style holding an explicit thickness, dash pattern and color, plus optional
 * preset ids.
 */
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{

	[JsonObject(MemberSerialization.OptOut)]
	public class LineStyleData : BaseObjectData
	{
		public double Thickness { get; set; }
		/// <summary>
		/// Dash lengths as a double array, which stays null when absent from the JSON.
		/// </summary>
		public double[] DashPattern { get; set; }

		public ColorData Color { get; set; }

		/// <summary>
		/// Can be null
		/// </summary>
		public int? ThicknessPresetId { get; set; }

		/// <summary>
		/// Can be null
		/// </summary>
		public int? DashPatternPresetId { get; set; }
	}
}
