/*
 * Stores a WPF color as four separate bytes and rebuilds it with ToObject.
 */
using System.Windows.Media;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class ColorData
	{
		public byte A { get; set; }
		public byte R { get; set; }
		public byte G { get; set; }
		public byte B { get; set; }

		/// <summary>
		/// Alpha comes first, so A=255, R=0, G=0, B=255 gives opaque blue, and a fresh all-zero
		/// instance gives transparent black.
		/// </summary>
		public Color ToObject()
		{
			return Color.FromArgb(A, R, G, B);
		}
	}
}
