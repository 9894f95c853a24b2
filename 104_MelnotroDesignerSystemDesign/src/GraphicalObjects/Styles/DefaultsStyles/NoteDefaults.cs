/*
 * Default style provider for notes, exported through MEF as an IDefaultStyleProvider so a
 * composition container can discover it. CanApply accepts only the Note item kind. Apply then
 * casts the item to NoteDocumentItem and copies the title, fonts, text colors, spacing and element
 * list from the document's note defaults. Only the note width comes from this class's own Width
 * property. The other fixed values here are built-in defaults exposed as read-only properties.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Color = System.Windows.Media.Color;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Styles.DefaultsStyles
{
	[Export(typeof(IDefaultStyleProvider))]
	public class NoteDefaults : IDefaultStyleProvider
	{
		public bool TitleVisible
		{
			get { return true; }
		}

		public string Title
		{
			get { return "Notes:"; }
		}

		public FontStyle TitleFontStyle
		{
			// Returns a Clone of the shared rendering default font on every get, rather than the
			// shared instance itself.
			get { return Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.RenderingDefaults.DefaultFontStyle.Clone(); }
		}

		public FontStyle ElementFontStyle
		{
			get { return Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.RenderingDefaults.DefaultFontStyle.Clone(); }
		}

		public Color TitleTextColor
		{
			get { return RenderingDefaults.DefaultFontColor; }
		}

		public Color ElementTextColor
		{
			get { return RenderingDefaults.DefaultFontColor; }
		}

		public bool UseDocumentFontForTitle
		{
			get { return true; }
		}

		public bool UseDocumentFontForElements
		{
			get { return true; }
		}

		public double VerticalSpacing
		{
			// Converts 2 millimeters to points through MeasurementUnitsHelper, the same helper
			// that gives the 100 mm width below.
			get { return MeasurementUnitsHelper.MmsToPoints(2); }
		}

		public double HorizontalSpacing
		{
			get { return MeasurementUnitsHelper.MmsToPoints(2); }
		}

		public double Width
		{
			get { return MeasurementUnitsHelper.MmsToPoints(100); }
		}

		/// <summary>
		/// Each get builds a new NoteElementItem, so two callers never receive the same instance.
		/// </summary>
		public NoteElementItem SquareBorderElement
		{
			get
			{
				return new NoteElementItem
				{
					Text = "Text element with square border.",
					BorderStyle = ReferenceBorderStyle.Square
				};
			}
		}

		public NoteElementItem NoneBorderElement
		{
			get
			{
				return new NoteElementItem
				{
					Text = "Text element with no border",
					BorderStyle = ReferenceBorderStyle.None
				};
			}
		}

		public NoteElementItem CircleBorderElement
		{
			get
			{
				return new NoteElementItem
				{
					Text = "Text element with circle border",
					BorderStyle = ReferenceBorderStyle.Circle
				};
			}
		}

		public bool CanApply(DrawingDocumentItemType type)
		{
			return type == DrawingDocumentItemType.Note;
		}

		/// <summary>
		/// Callers must check CanApply first, because the cast throws InvalidCastException for any
		/// item that is not a NoteDocumentItem.
		/// </summary>
		public void Apply(Implementation.DrawingDocumentItem item, DocumentDefault defaults)
		{
			var note = ((NoteDocumentItem)item);

			note.TitleVisible = defaults.Note.TitleVisible;
			note.Title = defaults.Note.Title;
			note.TitleFont = defaults.Note.TitleFontStyle;
			note.ElementFont = defaults.Note.ElementFontStyle;
			// Text colors are read from the Color of each default font style, not from separate
			// color settings.
			note.TitleTextColor = defaults.Note.TitleFontStyle.Color;
			note.ElementTextColor = defaults.Note.ElementFontStyle.Color;
			note.UseDocumentFontForTitle = defaults.Note.TitleUseDocumentFont;
			note.UseDocumentFontForElements = defaults.Note.ElementUseDocumentFont;
			note.VerticalSpacing = defaults.Note.ElementVerticalSpacing;
			note.HorizontalSpacing = defaults.Note.ElementHorizontalSpacing;
			// Width uses this class's fixed 100 mm value, not a document default.
			note.Width = Width;
			// Existing elements are cleared first, so calling Apply again replaces the list
			// instead of appending duplicates.
			note.Elements.Clear();
			foreach (var element in defaults.Note.Elements)
			{
				// Each default element becomes a new NoteElementItem. Its Number becomes the Id,
				// and its int border style is cast to ReferenceBorderStyle with no range check, so
				// an undefined number passes through as an unnamed enum value.
				note.Elements.Add(new NoteElementItem
				{
					BorderStyle = (ReferenceBorderStyle)element.BorderStyle,
					Id = element.Number,
					Text = element.Text
				});
			}
			// First throws InvalidOperationException if the defaults hold no elements, so at least
			// one default element is required.
			note.SelectedElement = note.Elements.First();
		}
	}
}
