/*
 * Default style provider for rectangles, exported through MEF. CanApply accepts only the Rectangle
 * kind. Apply casts the item, sets a zero-size rectangle at the origin and copies the line style
 * from the document's rectangle defaults. It then wraps the default fill color in a new FillStyle.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Styles.DefaultsStyles
{
	[Export(typeof(IDefaultStyleProvider))]
	public class RectangleDefaults : IDefaultStyleProvider
	{
		public Size Size { get; } = new Size(0, 0);


		public LineStyle LineStyle
		{
			get
			{
				return new LineStyle
				{
					Color = RenderingDefaults.DefaultGeometryColor,
					ThicknessPresetId = 1,
					DashPatternPresetId = 0
				};
			}
		}

		/// <summary>
		/// Returns a new FillStyle on each get, carrying only the color of the shared rendering
		/// default fill.
		/// </summary>
		public FillStyle FillStyle
		{
			get
			{
				return new FillStyle()
				{
					Color = RenderingDefaults.DefaultFillStyle.Color
				};
			}
		}
		public bool CanApply(DrawingDocumentItemType type)
		{
			return type == DrawingDocumentItemType.Rectangle;
		}

		public void Apply(Implementation.DrawingDocumentItem item, DocumentDefault defaults)
		{
			var rectangle = ((RectangleDocumentItem)item);
			rectangle.Rect = new Rect(Size);
			rectangle.LineStyle = defaults.Rectangle.LineStyle;
			// The document default stores only a color here, so a new FillStyle is built on every
			// call and each rectangle gets its own instance.
			rectangle.FillStyle = new FillStyle() { Color = defaults.Rectangle.FillStyle };

		}
	}
}
