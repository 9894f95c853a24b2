/*
 * Default settings for text items: flags for using the document font and for clipping, plus the
 * font, rotation and both alignments.
 */
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class PrimitiveDefaultTextData
	{
		public bool UseDocumentFont { get; set; }
		public bool ClipTextToBounds { get; set; }
		public FontStyle FontStyle { get; set; }
		public int Rotation { get; set; }
		/// <summary>
		/// Both alignments are stored as plain ints rather than enum values.
		/// </summary>
		public int HorizontalAlignment { get; set; }
		public int VerticalAlignment { get; set; }
	}
}
