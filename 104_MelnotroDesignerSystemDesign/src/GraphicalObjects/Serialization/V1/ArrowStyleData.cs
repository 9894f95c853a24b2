/*
 * Serializable arrow-head style that adds length, full length, width and head shape to the members
 * inherited from BaseObjectData.
 */
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class ArrowStyleData : BaseObjectData
	{
		public double Length { get; set; }
		public double FullLength { get; set; }
		public double Width { get; set; }
		public ArrowHeadStyle HeadStyle { get; set; }
	}
}
