/*
 * Supplies default geometry and styles for module items, and is exported to MEF as an
 * IDefaultStyleProvider that matches only DrawingDocumentItemType.Module. Apply draws on two
 * sources. The rectangle comes from this provider's own Size, while the border and fill come from
 * the DocumentDefault passed in.
 */
using System.ComponentModel.Composition;
using System.Windows;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Designer.SystemDesign.UI.Models.PrimitiveDefaults;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Color = System.Windows.Media.Color;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering.DefaultsStyles
{
    /// <summary>
    /// Default style provider for arbitrary module.
    /// </summary>
    [Export(typeof(IDefaultStyleProvider))]
    public class ModuleDefaults : IDefaultStyleProvider
    {
        public Size Size { get; } = new Size(0, 0);

        public LineStyle LineStyle { get; } = new LineStyle
        {
            Color = RenderingDefaults.DefaultGeometryColor,
            ThicknessPresetId = 2,
            DashPatternPresetId = 0

        };

        public FillStyle FillStyle { get; } = new FillStyle
        {
            Color = Color.FromRgb(146, 205, 220)
        };

        public void Apply(DrawingDocumentItem item, DocumentDefault defaults)
        {
            // This cast throws InvalidCastException for anything that is not a ModuleDocumentItem,
            // so CanApply comes first.
            var casted = (ModuleDocumentItem)item;

            // new Rect(Size) puts the rectangle's corner at (0,0). With Size (0,0), the module
            // starts with zero width and zero height.
            casted.Rect = new Rect(Size);
            casted.LineStyle = defaults.Module.BorderStyle;
            // DocumentDefault stores the module fill as a bare color, so it is wrapped in a new
            // FillStyle for each item.
            casted.FillStyle = new FillStyle { Color = defaults.Module.FillStyle };
        }

        public bool CanApply(DrawingDocumentItemType type)
        {
            return type == DrawingDocumentItemType.Module;
        }
    }
}
