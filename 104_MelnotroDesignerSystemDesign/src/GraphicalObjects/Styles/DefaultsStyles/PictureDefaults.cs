/*
 * Default style provider for pictures, exported through MEF. Apply is meant for items where
 * CanApply reports the Picture kind. It gives the item a rectangle at the origin sized from this
 * class's 0 by 0 Size, and copies the aspect-ratio flag from the document's picture defaults.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Color = System.Windows.Media.Color;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Styles.DefaultsStyles
{
	[Export(typeof(IDefaultStyleProvider))]
	public class PictureDefaults : IDefaultStyleProvider
	{
		public Size Size { get; } = new Size(0, 0);

		public bool MaintainAspectRatio
		{
			get { return true; }
		}

		public bool CanApply(DrawingDocumentItemType type)
		{
			return type == DrawingDocumentItemType.Picture;
		}

		public void Apply(Implementation.DrawingDocumentItem item, DocumentDefault defaults)
		{
			var picture = ((PictureDocumentItem)item);
			// new Rect(Size) places the rectangle at (0,0), and with a 0 by 0 size the picture
			// starts empty.
			picture.Rect = new Rect(Size);
			picture.MaintainAspectRatio = defaults.Picture.MaintainAspectRatio;
		}
	}
}
