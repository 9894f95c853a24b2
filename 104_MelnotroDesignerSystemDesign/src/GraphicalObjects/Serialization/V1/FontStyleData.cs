/*
 * Serializable font style that adds size, family name and decoration flags to the members
 * inherited from BaseObjectData.
 */
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class FontStyleData : BaseObjectData
	{
		public double Size { get; set; }
		public string FamilyName { get; set; }
		public FontDecorationFlags Decorations { get; set; }
	}
}
