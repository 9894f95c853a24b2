/*
 * Default style provider for text items, exported through MEF. CanApply accepts only the Text
 * kind, and Apply casts the item to TextDocumentItem. Apply draws on two sources. The document's
 * text defaults supply color, font, alignments, clipping and the document-font flag, while this
 * class supplies the size, the placeholder text and the rotation. The using aliases bind FontStyle
 * and the alignment names to the designer's own types rather than the WPF ones.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Color = System.Windows.Media.Color;
using FontStyle = Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle;
using HorizontalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment;
using VerticalAlignment = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.VerticalAlignment;
using TextDocumentItem = Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry.TextDocumentItem;
using Rendering = Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Styles.DefaultsStyles
{
	[Export(typeof(IDefaultStyleProvider))]
	public class TextDefaults : IDefaultStyleProvider
	{
		public Size Size { get; } = new Size(0, 0);

		public Color Color
		{
			get { return Rendering.RenderingDefaults.DefaultGeometryColor; }
		}

		public string Text
		{
			get { return "New Text"; }
		}

		/// <summary>
		/// Returns a Clone of the shared default font on each get instead of the shared instance.
		/// </summary>
		public FontStyle FontStyle
		{
			get { return Rendering.RenderingDefaults.DefaultFontStyle.Clone(); }
		}

		public HorizontalAlignment HorizontalAlignment
		{
			get { return HorizontalAlignment.Left; }
		}

		public VerticalAlignment VerticalAlignment
		{
			get { return VerticalAlignment.Top; }
		}

		public OrthogonalRotation Rotation
		{
			get { return OrthogonalRotation.Ccw0; }
		}

		public bool ClipToBounds
		{
			get { return true; }
		}

		public bool UseDocumentFont
		{
			get { return true; }
		}


		public bool CanApply(DrawingDocumentItemType type)
		{
			return type == DrawingDocumentItemType.Text;
		}

		public void Apply(Implementation.DrawingDocumentItem item, DocumentDefault defaults)
		{
			var text = ((TextDocumentItem)item);
			// Rect(Size) with the 0 by 0 Size yields an empty rectangle at (0,0).
			text.Rect = new Rect(Size);
			// The text color is taken from the default font style's Color, the same font style
			// object that is assigned to Font below.
			text.Color = defaults.Text.FontStyle.Color;
			text.Text = Text;
			text.Font = defaults.Text.FontStyle;
			// The int defaults are cast straight to the enums with no range check, so an
			// out-of-range number becomes an unnamed enum value without an exception.
			text.HorizontalAlignment = (Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.HorizontalAlignment)defaults.Text.HorizontalAlignment;
			text.VerticalAlignment = (Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment.VerticalAlignment)defaults.Text.VerticalAlignment;
			text.Rotation = Rotation;
			// Clipping follows the document default ClipTextToBounds.
			text.ClipToBounds = defaults.Text.ClipTextToBounds;
			text.UseDocumentFont = defaults.Text.UseDocumentFont;
		}
	}
}
