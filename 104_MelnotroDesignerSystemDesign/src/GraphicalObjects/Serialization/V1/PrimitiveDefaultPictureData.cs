/*
 * Default picture settings: height, width, an aspect-ratio flag and an integer rotation.
 */
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class PrimitiveDefaultPictureData
	{
		public double Height { get; set; }
		public double Width { get; set; }
		public bool MaintainAspectRatio { get; set; }
		public int Rotation { get; set; }
	}
}
