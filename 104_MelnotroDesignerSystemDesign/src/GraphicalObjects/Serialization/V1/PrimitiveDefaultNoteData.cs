/*
 * Default settings for notes. They cover the title text, visibility and font, the element font,
 * the flags for using the document font, horizontal and vertical element spacing, and the initial
 * element list.
 */
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Newtonsoft.Json;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1
{
	[JsonObject(MemberSerialization.OptOut)]
	public class PrimitiveDefaultNoteData
	{
		public string Title { get; set; }
		public bool TitleVisible { get; set; }
		public FontStyle TitleFontStyle { get; set; }
		public bool TitleUseDocumentFont { get; set; }
		public FontStyle ElementFontStyle { get; set; }
		public bool ElementUseDocumentFont { get; set; }
		public double ElementHorizontalSpacing { get; set; }
		public double ElementVerticalSpacing { get; set; }
		/// <summary>
		/// The element list stays null when the JSON has no Elements entry.
		/// </summary>
		public List<PrimitiveDefaultNoteElementData> Elements { get; set; }
	}
}
