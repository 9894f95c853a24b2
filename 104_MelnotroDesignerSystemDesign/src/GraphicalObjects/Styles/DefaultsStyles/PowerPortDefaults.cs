/*
 * Default style provider for power ports, exported through MEF. CanApply accepts only the
 * PowerPort kind. Apply casts the item and gives it a 20 by 20 rectangle at the origin. It takes
 * the line style from the document's power port defaults and sets pin size, clipping and rotation
 * from this class's fixed values.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Styles.DefaultsStyles
{
	[Export(typeof(IDefaultStyleProvider))]
	public class PowerPortDefaults : IDefaultStyleProvider
	{
		public Size Size { get; } = new Size(20, 20);


		/// <summary>
		/// Builds a new LineStyle on each get, using preset ids for thickness and dash pattern
		/// instead of literal values.
		/// </summary>
		public LineStyle LineStyle
		{
			get
			{
				return new LineStyle
				{
					Color = RenderingDefaults.DefaultGeometryColor,
					ThicknessPresetId = 2,
					DashPatternPresetId = 0
				};
			}
		}
		public double PinSize
		{
			get { return 2; }
		}
		public bool ClipToBounds
		{
			get { return true; }
		}
		public OrthogonalRotation Rotation
		{
			get { return OrthogonalRotation.Ccw0; }
		}

		public bool CanApply(DrawingDocumentItemType type)
		{
			return type == DrawingDocumentItemType.PowerPort;
		}

		public void Apply(Implementation.DrawingDocumentItem item, DocumentDefault defaults)
		{
			var powerPort = ((PowerPortDocumentItem)item);
			// Rect(Size) puts the 20 by 20 box at (0,0), so it spans 0 to 20 on both axes.
			powerPort.Rect = new Rect(Size);
			// The line style comes from the document default, not from this class's own LineStyle
			// property.
			powerPort.LineStyle = defaults.PowerPort.LineStyle;
			powerPort.PinSize = PinSize;
			powerPort.ClipToBounds = ClipToBounds;
			powerPort.Rotation = Rotation;
		}
	}
}
