/*
 * Four-sided margin stored as doubles, serialized as Top, Left, Right and Bottom.
 */
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class MarginData
	{
		public double Top { get; set; }
		public double Left { get; set; }
		public double Right { get; set; }
		public double Bottom { get; set; }
	}
}
