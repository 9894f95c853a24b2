/*
 * Settings for a label linked to a property: pattern text, visibility, locking, whether the
 * property name is shown, and the font.
 */
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class PrimitiveDefaultLinkedPropertySourceData
	{
		public string Pattern { get; set; }

		public bool IsVisible { get; set; }

		public bool LockPropertyValue { get; set; }

		public bool ShowPropertyName { get; set; }

		/// <summary>
		/// Starts as a new FontStyle, so it is non-null when the JSON omits it.
		/// </summary>
		public FontStyle FontStyle { get; set; } = new FontStyle();
	}
}
