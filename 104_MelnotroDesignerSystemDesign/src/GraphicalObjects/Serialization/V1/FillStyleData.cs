/*
 * Serializable fill style: pattern, hatch spacing scale, hatch line thickness and rotation, plus a
 * main color and a separate hatch background color.
 */
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class FillStyleData : BaseObjectData
	{
		public FillPattern Pattern { get; set; }
		public double HatchSpacingScale { get; set; }
		public double HatchLineThickness { get; set; }
		public double Rotation { get; set; }

		public ColorData Color { get; set; }
		public ColorData HatchBackColor { get; set; }
	}
}
