/*
 * Supplies the default size, border and fill for functional-block items, and is exported to MEF as
 * one of the IDefaultStyleProvider implementations. Callers check CanApply for the item's type
 * before calling Apply. Apply copies size, line style and fill color from the DocumentDefault it
 * is given, not from this class's own properties.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles
{
    /// <summary>
    /// Default style provider for arbitrary soft block.
    /// </summary>
    [Export(typeof(IDefaultStyleProvider))]
    public class FunctionalBlockDefaults : IDefaultStyleProvider
    {
        public Size Size { get; } = new Size(0, 0);

        /// <summary>
        /// Thickness preset Id 2 is the 0.5 mm Thick entry in LineStyleDefaults, and dash preset Id
        /// 0 is Solid.
        /// </summary>
        public LineStyle LineStyle { get; } = new LineStyle
        {
            Color = RenderingDefaults.DefaultGeometryColor,
            ThicknessPresetId = 2,
            DashPatternPresetId = 0
        };

        public FillStyle FillStyle { get; } = new FillStyle
        {
            Color = System.Windows.Media.Color.FromRgb(128, 255, 128)
        };

        public bool CanApply(DrawingDocumentItemType type)
        {
            return type == DrawingDocumentItemType.FunctionalBlock;
        }

        public void Apply(DrawingDocumentItem item, DocumentDefault defaults)
        {
            // This is a direct cast, so any item that is not a FunctionalBlockDocumentItem throws
            // InvalidCastException.
            var casted = (FunctionalBlockDocumentItem)item;

            casted.Size = defaults.FunctionalBlock.Size;
            casted.LineStyle = defaults.FunctionalBlock.LineStyle;
            // The defaults hold only a color for the fill, so each item gets its own new FillStyle
            // wrapping that color.
            casted.FillStyle = new FillStyle { Color = defaults.FunctionalBlock.FillStyle };
        }
    }
}
